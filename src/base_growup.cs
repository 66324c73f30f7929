/// <summary>
/// Exposes the "base_growup" table through one lazily fetched CSVReader and nine key strings.
/// _financial_level comes first, followed by rob_lost and levelup_cost, then output and storage
/// keys for gold, diamond and honor.
/// </summary>
public class base_growup
{
    public const string _financial_level = "financial_level"; 
    public const string _rob_lost = "rob_lost"; 
    public const string _levelup_cost = "levelup_cost"; 
    public const string _gold_output = "gold_output"; 
    public const string _gold_storage = "gold_storage"; 
    public const string _diamond_output = "diamond_output"; 
    public const string _diamond_storage = "diamond_storage"; 
    public const string _honor_output = "honor_output"; 
    public const string _honor_storage = "honor_storage"; 

    /// <summary>
    /// Written only inside the lock; reads outside the lock rely on volatile to see the stored
    /// reference.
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
                    _instance = ConfigManager.GetCsvData("base_growup");
                }
            }
        }
        return _instance;
    }
}
