// Point ids of the level and button reports sent through DataReportManager.
public enum DataReport
{
    Adventure = 1,
    Adventure_Begin = 2,
    Adventure_Next = 3,
    ChooseHero_Battle = 5,
    Result_NextLevel = 6,
}
