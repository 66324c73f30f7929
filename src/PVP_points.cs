/// <summary>
/// Fetches the "PVP_points" table from ConfigManager once and hands the same CSVReader to every
/// later caller. Its seven string constants each hold their own name without the leading
/// underscore.
/// </summary>
public class PVP_points
{
    public const string _ID = "ID"; 
    public const string _Division = "Division"; 
    public const string _total_points = "total_points"; 
    public const string _Division_pic = "Division_pic"; 
    public const string _honor_max = "honor_max"; 
    public const string _Division_reward = "Division_reward"; 
    public const string _Division_gold = "Division_gold"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                // Re-checked under the lock so that two threads that both saw null do not fetch
                // twice.
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("PVP_points");
                }
            }
        }
        return _instance;
    }
}
