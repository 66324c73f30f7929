/// <summary>
/// Provides one lazily fetched CSVReader for the "active_mission" table plus ten key strings.
/// Instance checks the cached field and locks only when it is null. It then checks again and
/// fetches through ConfigManager.GetCsvData, so once a non-null reader is stored no further fetch
/// happens.
/// </summary>
public class active_mission
{
    public const string _id = "id"; 
    public const string _active_mode = "active_mode"; 
    public const string _active_days = "active_days"; 
    public const string _active_mission_type = "active_mission_type"; 
    public const string _active_mission_describe = "active_mission_describe"; 
    public const string _active_mission_complete = "active_mission_complete"; 
    public const string _beizhu = "beizhu"; 
    public const string _mission_complete_type = "mission_complete_type"; 
    public const string _active_mission_complete_number = "active_mission_complete_number"; 
    public const string _mission_complete_condition = "mission_complete_condition"; 

    /// <summary>
    /// volatile makes a reader stored by one thread visible to the unlocked check in other threads.
    /// </summary>
    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("active_mission");
                }
            }
        }
        return _instance;
    }
}
