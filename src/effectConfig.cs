/// <summary>
/// Caches the "effectConfig" table on the first Instance call and provides thirteen key strings for
/// it. Among them, position and direction each have a matching type key.
/// </summary>
public class effectConfig
{
    public const string _ID = "ID"; 
    public const string _name = "name"; 
    public const string _ResourceID = "ResourceID"; 
    public const string _path = "path"; 
    public const string _delay = "delay"; 
    public const string _relyon = "relyon"; 
    public const string _positionType = "positionType"; 
    public const string _position = "position"; 
    public const string _directionType = "directionType"; 
    public const string _direction = "direction"; 
    public const string _time = "time"; 
    public const string _loop = "loop"; 
    public const string _effectVoice = "effectVoice"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        // This is the fast path: after the first non-null fetch, this test is false and no lock is
        // taken.
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("effectConfig");
                }
            }
        }
        return _instance;
    }
}
