/// <summary>
/// Provides one lazily fetched CSVReader for the "enemy" table and seventeen key strings. Some
/// values match keys in other classes here: _drop_ID equals drop's first key, and _enemyAI_ID
/// equals enemyAI's. The constants are still separate members.
/// </summary>
public class enemy
{
    public const string _enemy_ID = "enemy_ID"; 
    public const string _enemy_model = "enemy_model"; 
    public const string _enemy_type = "enemy_type"; 
    public const string _enemy_name = "enemy_name"; 
    public const string _enemy_LV = "enemy_LV"; 
    public const string _enemy_HP = "enemy_HP"; 
    public const string _enemy_def = "enemy_def"; 
    public const string _enemy_speed = "enemy_speed"; 
    public const string _wpn_all_ID = "wpn_all_ID"; 
    public const string _enemyAI_ID = "enemyAI_ID"; 
    public const string _item_ID = "item_ID"; 
    public const string _item_power = "item_power"; 
    public const string _drop_ID = "drop_ID"; 
    public const string _enemy_points = "enemy_points"; 
    public const string _drop_bless_ID = "drop_bless_ID"; 
    public const string _enemy_atk = "enemy_atk"; 
    public const string _hit_probability = "hit_probability"; 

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
                    // If this call throws, the lock is released and _instance stays null, so the
                    // next call tries the fetch again.
                    _instance = ConfigManager.GetCsvData("enemy");
                }
            }
        }
        return _instance;
    }
}
