/// <summary>
/// Caches the "ballon" table in one CSVReader on the first Instance call and lists twelve key
/// strings. Three of them come as _min/_max pairs (timeDelta, balloonNum, ballonSpeed), and each
/// pair is two separate keys.
/// </summary>
public class ballon
{
    public const string _id = "id"; 
    public const string _name = "name"; 
    public const string _timeDelta_min = "timeDelta_min"; 
    public const string _timeDelta_max = "timeDelta_max"; 
    public const string _balloonNum_min = "balloonNum_min"; 
    public const string _balloonNum_max = "balloonNum_max"; 
    public const string _ballonSpeed_min = "ballonSpeed_min"; 
    public const string _ballonSpeed_max = "ballonSpeed_max"; 
    public const string _ballon_gold = "ballon_gold"; 
    public const string _ballon_score = "ballon_score"; 
    public const string _width = "width"; 
    public const string _high = "high"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Double-checked locking keeps the common path lock-free through the unlocked null test, while
    /// the locked test stops a second fetch.
    /// </summary>
    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("ballon");
                }
            }
        }
        return _instance;
    }
}
