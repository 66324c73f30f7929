/// <summary>
/// Fetches the "Version_English" table lazily and only once, then returns the cached CSVReader; _ID
/// and _content are its two key strings.
/// </summary>
public class Version_English
{
    public const string _ID = "ID"; 
    public const string _content = "content"; 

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
                    _instance = ConfigManager.GetCsvData("Version_English");
                }
            }
        }
        return _instance;
    }
}
