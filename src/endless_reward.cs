/// <summary>
/// Fetches the "endless_reward" table on first use under a lock and returns the cached reader after
/// that; _id, _points and two reward ID keys go with it.
/// </summary>
public class endless_reward
{
    public const string _id = "id"; 
    public const string _points = "points"; 
    public const string _reward_ID1 = "reward_ID1"; 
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
                    _instance = ConfigManager.GetCsvData("endless_reward");
                }
            }
        }
        return _instance;
    }
}
