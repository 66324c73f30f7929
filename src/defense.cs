/// <summary>
/// Caches the "defense" table as one CSVReader on first use, with _def_ID and separate keys for
/// head, body and limbs.
/// </summary>
public class defense
{
    public const string _def_ID = "def_ID"; 
    public const string _def_head = "def_head"; 
    public const string _def_body = "def_body"; 
    public const string _def_limbs = "def_limbs"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                // Re-checked under the lock so that only the first thread to enter performs the
                // fetch.
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("defense");
                }
            }
        }
        return _instance;
    }
}
