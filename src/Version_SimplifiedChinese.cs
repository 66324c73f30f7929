/// <summary>
/// Uses the same lazy, lock-guarded single fetch as the other Version_ tables, here for
/// "Version_SimplifiedChinese", with the same two key strings _ID and _content.
/// </summary>
public class Version_SimplifiedChinese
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
                    _instance = ConfigManager.GetCsvData("Version_SimplifiedChinese");
                }
            }
        }
        return _instance;
    }
}
