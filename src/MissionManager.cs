using UnityEngine;

// Missions of the mission table. A mission is complete when the day's counter named by its
// mission_complete_type (SaveManager's daily data) reaches mission_complete_number; the mission
// board marks a taken reward under "MissionGot" and the mission id.
public class MissionManager
{
    // Objective and reward types of a level, as in the level table's obj_N_type columns.
    public enum EN_GlobalMissionType
    {
        KillAllEnemy = 1,
        KillCombo = 2,
        HitEnemyHead = 3,
        BreakCrate = 4,
        GrenadeHitEnemyHead = 5,
        SnipeHitEnemyHead = 6,
        HPpercentage = 7,
        PassLevel = 8,
        BuyGreanade = 9,
        BuyHpItem = 10,
        RPG = 11,
        HealHitEnemyHead = 12,
        RPGHitEnemyHead = 13,
        OnlyWeapon = 14,
        MACHIGUNHitEnemyHead = 15,
        Coin = 101,
        Exp = 102,
    }

    private static MissionManager m_instance = new MissionManager();

    public static MissionManager Instance
    {
        get { return m_instance; }
    }

    public bool IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType _type)
    {
        CSVReader csv = mission.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            if (csv.getInt(i, "active") != 1
                || (_type != MissionDataManager.EN_MissionType.e_null && csv.getInt(i, "mission_type") != (int)_type))
            {
                continue;
            }
            GameDefine.DailyDataType counter = (GameDefine.DailyDataType)csv.getInt(i, "mission_complete_type");
            if (SaveManager.Instance.loadDailyDataByType(counter) >= csv.getInt(i, "mission_complete_number")
                && PlayerPrefs.GetInt("MissionGot" + csv.get(i, "mission_ID"), 0) == 0)
            {
                return true;
            }
        }
        return false;
    }
}
