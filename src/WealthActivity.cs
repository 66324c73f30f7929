/// <summary>
/// Fetches the "WealthActivity" table once and returns the same reader on every later Instance
/// call; seven constants give its key strings.
/// </summary>
public class WealthActivity
{
    public const string _ID = "ID"; 
    public const string _join_numbers = "join_numbers"; 
    public const string _diamond_cost = "diamond_cost"; 
    public const string _diamond_get_lowest = "diamond_get_lowest"; 
    public const string _diamond_get_highest = "diamond_get_highest"; 
    public const string _show_diamond_get_highest = "show_diamond_get_highest"; 
    public const string _jomin_limit = "jomin_limit"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        // This first check runs without the lock, so once the table is cached, callers return
        // without contending for lockHelper.
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("WealthActivity");
                }
            }
        }
        return _instance;
    }
}
