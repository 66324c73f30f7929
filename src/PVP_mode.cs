/// <summary>
/// Exposes the "PVP_mode" table as one lazily fetched CSVReader that all callers share, and names
/// five of its keys as string constants.
/// </summary>
public class PVP_mode
{
    public const string _id = "id"; 
    public const string _PVP_mode = "PVP_mode"; 
    public const string _PVP_kill = "PVP_kill"; 
    public const string _PVP_time = "PVP_time"; 
    public const string _PVP_item_limit = "PVP_item_limit"; 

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
                    // The table name comes from the _PVP_mode constant, so changing that
                    // constant's value also changes which table is requested.
                    _instance = ConfigManager.GetCsvData(_PVP_mode);
                }
            }
        }
        return _instance;
    }
}
