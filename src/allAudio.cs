/// <summary>
/// Holds the "allAudio" table as a single lazily created CSVReader, with _name, _path and _volume
/// as its key strings.
/// </summary>
public class allAudio
{
    public const string _name = "name"; 
    public const string _path = "path"; 
    public const string _volume = "volume"; 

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
                    _instance = ConfigManager.GetCsvData("allAudio");
                }
            }
        }
        // Returns null if GetCsvData returned null.
        return _instance;
    }
}
