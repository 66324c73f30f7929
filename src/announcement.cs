/// <summary>
/// Fetches the "announcement" table once and reuses it. _announce_ID and _Description are its key
/// strings, and each keeps the exact case of its value.
/// </summary>
public class announcement
{
    public const string _announce_ID = "announce_ID"; 
    public const string _Description = "Description"; 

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
                    _instance = ConfigManager.GetCsvData("announcement");
                }
            }
        }
        return _instance;
    }
}
