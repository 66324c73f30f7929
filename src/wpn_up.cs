using UnityEngine;

/// <summary>
/// Names the wpn_up table's columns and shares one lazily fetched CSVReader for it. Each row is
/// keyed by weapon ids and a level, and holds a cost plus per-stat increase columns.
/// </summary>
public class wpn_up
{
	public const string _wpn_all_ID = "wpn_all_ID";
	public const string _wpn_ID = "wpn_ID";
	public const string _wpn_lv = "wpn_lv";
	public const string _wpn_money = "wpn_money";
	/// <summary>
	/// The _add columns, for combat and each stat, add that suffix to wpnConfig's stat column
	/// names.
	/// </summary>
	public const string _wpn_combat_add = "wpn_combat_add";
	public const string _fire_power_add = "fire_power_add";
	public const string _penetrate_add = "penetrate_add";
	public const string _crit_add = "crit_add";
	public const string _fire_rate_add = "fire_rate_add";
	public const string _magazine_size_add = "magazine_size_add";
	public const string _reload_speed_add = "reload_speed_add";
	public const string _accuracy_add = "accuracy_add";
	public const string _recoil_add = "recoil_add";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    // Executed only when the reader is still null inside the lock.
                    _instance = ConfigManager.GetCsvData("wpn_up");
                }
            }
        }
        return _instance;
    }
}
