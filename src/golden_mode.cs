/*
 * Lazily loads the "golden_mode" table once and names its fourteen fields, the same names and
 * values as fort_mode's constants but read from a separate table.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class golden_mode{
	/// <summary>
	/// Each value equals the constant's name minus the underscore, so using these instead of
	/// literals turns a misspelled field name into a compile error.
	/// </summary>
	public const string _no = "no";
	public const string _mode = "mode";
	public const string _scence = "scence";
	public const string _level = "level";
	public const string _level_enemy = "level_enemy";
	public const string _cost = "cost";
	public const string _wpn_type = "wpn_type";
	public const string _wpn_ID = "wpn_ID";
	public const string _wpn_star = "wpn_star";
	public const string _wpn_bullet = "wpn_bullet";
	public const string _lock_hero_level = "lock_hero_level";
	public const string _lock_level = "lock_level";
	public const string _time = "time";
	public const string _aim_assist = "aim_assist";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("golden_mode");
			}
		}
		return _instance;
	}
}
