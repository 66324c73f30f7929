/*
 * Names every column of the wpnConfig weapon table and lazily fetches one shared CSVReader for it.
 * The columns run from identity and shop data, through seven part slots and asset references, to
 * combat stats, recoil and spread tuning, and finally ballistic and buff ids. Callers pass these
 * constants as keys when reading a weapon's row. The stat column names match those in wpn_star and
 * wpn_promote, and the _CE and _add columns of wpn_CE and wpn_up reuse the same stems.
 */
using UnityEngine;

public class wpnConfig
{
	/// <summary>
	/// Identity and naming columns: weapon id, type, skill id and display names.
	/// </summary>
	public const string _wpn_ID = "wpn_ID";
	public const string _wpn_type = "wpn_type";
	public const string _skill_ID = "skill_ID";
	public const string _type_name = "type_name";
	public const string _wpn_name = "wpn_name";
	public const string _wpn_break = "wpn_break";
	public const string _wpn_gold = "wpn_gold";
	public const string _wpn_diamond = "wpn_diamond";
	public const string _wpn_show = "wpn_show";
	public const string _wpn_icon = "wpn_icon";
	public const string _wpn_config = "wpn_config";
	/// <summary>
	/// Seven part slots, numbered 1 to 7 by the column suffix.
	/// </summary>
	public const string _wpn_parts_1 = "wpn_parts_1";
	public const string _wpn_parts_2 = "wpn_parts_2";
	public const string _wpn_parts_3 = "wpn_parts_3";
	public const string _wpn_parts_4 = "wpn_parts_4";
	public const string _wpn_parts_5 = "wpn_parts_5";
	public const string _wpn_parts_6 = "wpn_parts_6";
	public const string _wpn_parts_7 = "wpn_parts_7";
	public const string _wpn_shop_ID = "wpn_shop_ID";
	public const string _wpn_combat = "wpn_combat";
	public const string _wpn_introduce = "wpn_introduce";
	public const string _highest_star = "highest_star";
	public const string _highest_level = "highest_level";
	public const string _wpn_model = "wpn_model";
	public const string _wpn_texture = "wpn_texture";
	/// <summary>
	/// Asset columns: reload and fire sounds, muzzle and trajectory effects, and a mesh effect.
	/// </summary>
	public const string _sound_reload = "sound_reload";
	public const string _sound_fire = "sound_fire";
	public const string _fire_effect = "fire_effect";
	public const string _trajectory_effect = "trajectory_effect";
	public const string _Mesh_effect = "Mesh_effect";
	/// <summary>
	/// Core combat stats, the same eight names that wpn_promote lists.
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
	/// <summary>
	/// Spread and recoil tuning columns, followed by aim field of view, aim angle and two generic
	/// parameters.
	/// </summary>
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
	/// Ballistic_ID and Buff_ID are the last two columns, and wpn_star's otherwise similar list
	/// does not include them.
	/// </summary>
	public const string _Ballistic_ID = "Ballistic_ID";
	public const string _Buff_ID = "Buff_ID";

    /// <summary>
    /// Volatile, so a reader assigned inside the lock is seen by other threads' unlocked check.
    /// </summary>
    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// The first call locks and fetches the table. Later calls return the cached reader without
    /// locking.
    /// </summary>
    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("wpnConfig");
                }
            }
        }
        return _instance;
    }
}
