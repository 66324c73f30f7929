/// <summary>
/// Wraps the "active" table in a lazily fetched CSVReader shared by all callers. Unlike its
/// neighbours, it declares no key constants, so callers supply key strings themselves.
/// </summary>
public class active
{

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
                    _instance = ConfigManager.GetCsvData("active");
                }
            }
        }
        return _instance;
    }
}
