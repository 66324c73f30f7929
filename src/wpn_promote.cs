/*
 * Names the wpn_promote table's columns and lazily fetches one shared CSVReader for it. Rows carry
 * weapon identity, a part picture and eight combat stat columns, named as in wpnConfig.
 */
using UnityEngine;

public class wpn_promote
{
	public const string _wpn_ID_all = "wpn_ID_all";
	public const string _wpn_ID = "wpn_ID";
	public const string _wpn_parts_1_pic = "wpn_parts_1_pic";
	public const string _wpn_type = "wpn_type";
	public const string _type_name = "type_name";
	public const string _wpn_name = "wpn_name";
	/// <summary>
	/// These eight stat names are identical to the core stat columns in wpnConfig and wpn_star.
	/// </summary>
	public const string _fire_power = "fire_power";
	public const string _penetrate = "penetrate";
	public const string _crit = "crit";
	public const string _fire_rate = "fire_rate";
	public const string _magazine_size = "magazine_size";
	public const string _reload_speed = "reload_speed";
	public const string _accuracy = "accuracy";
	public const string _recoil = "recoil";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Checked again inside the lock, so concurrent first calls fetch the table only
                // once.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("wpn_promote");
                }
            }
        }
        return _instance;
    }
}
