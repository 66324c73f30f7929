// Kinds of missions, as in the mission table's mission_type column; e_null stands for every kind.
public class MissionDataManager
{
    public enum EN_MissionType
    {
        e_null = 0,
        e_daily = 1,
        e_achievement = 2,
        e_attMonthDay = 3,
    }
}
