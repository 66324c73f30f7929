/// <summary>
/// Holds the "endless_point" table as a single cached CSVReader, fetched on the first Instance
/// call, with _endless_level and _level_point as its key strings.
/// </summary>
public class endless_point
{
    public const string _endless_level = "endless_level"; 
    public const string _level_point = "level_point"; 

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
                    _instance = ConfigManager.GetCsvData("endless_point");
                }
            }
        }
        return _instance;
    }
}
