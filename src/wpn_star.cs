/*
 * Names the columns of the wpn_star table and lazily fetches one shared CSVReader for it. Rows
 * carry a weapon's identity, star level, upgrade and decompose costs, display and asset
 * references, combat stats and recoil tuning. Most column names match those of wpnConfig. Instance
 * reuses the _wpn_star column constant as the table key.
 */
using UnityEngine;

public class wpn_star
{
	public const string _wpn_ID_all = "wpn_ID_all";
	public const string _wpn_ID = "wpn_ID";
	/// <summary>
	/// This constant is both a column name and, in Instance below, the key of the table that gets
	/// loaded.
	/// </summary>
	public const string _wpn_star = "wpn_star";
	public const string _wpn_type = "wpn_type";
	public const string _type_name = "type_name";
	public const string _wpn_name = "wpn_name";
	public const string _wpn_decompose = "wpn_decompose";
	public const string _wpn_up_diamond = "wpn_up_diamond";
	public const string _wpn_up_gold = "wpn_up_gold";
	/// <summary>
	/// This column name is also the table name loaded by the wpn_rising class.
	/// </summary>
	public const string _wpn_rising = "wpn_rising";
	public const string _wpn_icon = "wpn_icon";
	public const string _wpn_config = "wpn_config";
	public const string _wpn_shop_ID = "wpn_shop_ID";
	public const string _wpn_combat = "wpn_combat";
	public const string _wpn_introduce = "wpn_introduce";
	public const string _highest_star = "highest_star";
	public const string _high_level = "high_level";
	public const string _wpn_model = "wpn_model";
	public const string _wpn_texture = "wpn_texture";
	public const string _sound_reload = "sound_reload";
	public const string _sound_fire = "sound_fire";
	public const string _fire_effect = "fire_effect";
	public const string _trajectory_effect = "trajectory_effect";
	/// <summary>
	/// These are the combat stat columns, named exactly as in wpnConfig and wpn_promote.
	/// </summary>
	public const string _fire_power = "fire_power";
	public const string _penetrate = "penetrate";
	public const string _crit = "crit";
	public const string _fire_rate = "fire_rate";
	public const string _magazine_size = "magazine_size";
	public const string _reload_speed = "reload_speed";
	public const string _accuracy = "accuracy";
	public const string _recoil = "recoil";
	public const string _crit_damage = "crit_damage";
	public const string _headshot_damage = "headshot_damage";
	public const string _wpn_penetrate = "wpn_penetrate";
	public const string _bullet_nub = "bullet_nub";
	public const string _accuracy_angle = "accuracy_angle";
	public const string _stability_angle = "stability_angle";
	public const string _max_value = "max_value";
	public const string _up_value = "up_value";
	public const string _down_value = "down_value";
	public const string _shake_value = "shake_value";
	public const string _back_speed = "back_speed";
	public const string _aim_fov = "aim_fov";
	public const string _aim_angle = "aim_angle";
	public const string _para_1 = "para_1";
	public const string _para_2 = "para_2";
	public const string _spark_type = "spark_type";
	public const string _spark_rate = "spark_rate";
	public const string _increase_spped = "increase_spped";
	public const string _decrease_speed = "decrease_speed";

    /// <summary>
    /// Volatile, so a reader stored under the lock is seen by other threads' unlocked check.
    /// </summary>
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
                    // Passing _wpn_star loads the table keyed "wpn_star". Changing that constant's
                    // value would change both the column key and which table loads.
                    _instance = ConfigManager.GetCsvData(_wpn_star);
                }
            }
        }
        return _instance;
    }
}
