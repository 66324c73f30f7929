/// <summary>
/// Caches the "equip" table in one CSVReader fetched on the first Instance call and declares
/// thirteen key strings. Besides id, type, name, pic and combat, eight keys end in _add, one each
/// for HP, def, crit, reload speed, item cool, speed, item power and wpn.
/// </summary>
public class equip
{
    public const string _equip_ID = "equip_ID"; 
    public const string _equip_type = "equip_type"; 
    public const string _equip_name = "equip_name"; 
    public const string _equip_pic = "equip_pic"; 
    public const string _equip_combat = "equip_combat"; 
    public const string _hero_HP_add = "hero_HP_add"; 
    public const string _hero_def_add = "hero_def_add"; 
    public const string _hero_crit_add = "hero_crit_add"; 
    public const string _hero_reload_speed_add = "hero_reload_speed_add"; 
    public const string _hero_item_cool_add = "hero_item_cool_add"; 
    public const string _hero_speed_add = "hero_speed_add"; 
    public const string _hero_item_power_add = "hero_item_power_add"; 
    public const string _hero_wpn_add = "hero_wpn_add"; 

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
                    _instance = ConfigManager.GetCsvData("equip");
                }
            }
        }
        // Returns whatever the fetch stored, which is null if GetCsvData returned null.
        return _instance;
    }
}
