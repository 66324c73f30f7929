/// <summary>
/// Caches the "active_collect_local" table on first use through ConfigManager.GetCsvData, with a
/// lock so that concurrent first callers share one fetch; six key strings go with it.
/// </summary>
public class active_collect_local
{
    public const string _collect_id = "collect_id"; 
    public const string _main_icon = "main_icon"; 
    public const string _icon = "icon"; 
    public const string _scene_name = "scene_name"; 
    public const string _effect_id_2D = "effect_id_2D"; 
    public const string _effect_id_3D = "effect_id_3D"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                // This second check runs inside the lock, so a thread that waited while another
                // fetched finds the stored reader here and skips the fetch.
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("active_collect_local");
                }
            }
        }
        return _instance;
    }
}
