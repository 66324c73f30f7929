using UnityEngine;

/// <summary>
/// Names the wpn_CE table's columns and shares one lazily fetched CSVReader for it. Rows are keyed
/// by ID and weapon type.
/// </summary>
public class wpn_CE
{
	public const string _ID = "ID";
	public const string _wpn_type = "wpn_type";
	/// <summary>
	/// Each _CE column adds that suffix to one of wpnConfig's stat names, e.g. fire_power_CE for
	/// fire_power.
	/// </summary>
	public const string _fire_power_CE = "fire_power_CE";
	public const string _penetrate_CE = "penetrate_CE";
	public const string _crit_CE = "crit_CE";
	public const string _fire_rate_CE = "fire_rate_CE";
	public const string _magazine_size_CE = "magazine_size_CE";
	public const string _reload_speed_CE = "reload_speed_CE";
	public const string _accuracy_CE = "accuracy_CE";
	public const string _recoil_CE = "recoil_CE";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Fetched once under the lock. A null result leaves the field empty, so the next
                // call retries.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("wpn_CE");
                }
            }
        }
        return _instance;
    }
}
