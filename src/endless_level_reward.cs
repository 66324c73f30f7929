/// <summary>
/// Fetches the "endless_level_reward" table once and reuses it, with five key strings that include
/// two reward ID keys.
/// </summary>
public class endless_level_reward
{
    public const string _id = "id"; 
    public const string _lock = "lock"; 
    public const string _describe = "describe"; 
    public const string _reward_ID = "reward_ID"; 
    public const string _reward_ID2 = "reward_ID2"; 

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
                    // Runs only when the inner check still finds null, so threads that waited on
                    // the lock do not fetch again.
                    _instance = ConfigManager.GetCsvData("endless_level_reward");
                }
            }
        }
        return _instance;
    }
}
