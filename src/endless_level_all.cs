/// <summary>
/// Caches the "endless_level_all" table as one CSVReader on first use, with ten key strings;
/// _level_ID, _level and _ID are three distinct keys.
/// </summary>
public class endless_level_all
{
    public const string _level_ID = "level_ID"; 
    public const string _level = "level"; 
    public const string _ID = "ID"; 
    public const string _wave = "wave"; 
    public const string _enemy_number = "enemy_number"; 
    public const string _spawn_delay = "spawn_delay"; 
    public const string _spawn_pos = "spawn_pos"; 
    public const string _attack_pos = "attack_pos"; 
    public const string _drop_id = "drop_id"; 
    public const string _enemy_ID = "enemy_ID"; 

    /// <summary>
    /// Stays null until a fetch returns non-null and is never cleared, so a reader, once set, is
    /// used for as long as the class is loaded.
    /// </summary>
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
                    _instance = ConfigManager.GetCsvData("endless_level_all");
                }
            }
        }
        return _instance;
    }
}
