/*
 * Lazily loads the "hero" table once and names its sixteen fields, among them five numbered equip
 * slots, keeping the reader in a double-checked static cache.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class hero{
	/// <summary>
	/// hero_ID is also a field name in hero_up, which adds hero_all_ID and hero_LV alongside it.
	/// </summary>
	public const string _hero_ID = "hero_ID";
	public const string _hero_model = "hero_model";
	public const string _hero_name = "hero_name";
	public const string _hero_describe = "hero_describe";
	public const string _hero_extra = "hero_extra";
	public const string _hero_combat = "hero_combat";
	public const string _hero_HP = "hero_HP";
	public const string _hero_speed = "hero_speed";
	public const string _hero_crit = "hero_crit";
	public const string _hero_wpn = "hero_wpn";
	public const string _hero_def = "hero_def";
	/// <summary>
	/// The equip slots run hero_equip1 to hero_equip5, with the digit directly after the name.
	/// </summary>
	public const string _hero_equip1 = "hero_equip1";
	public const string _hero_equip2 = "hero_equip2";
	public const string _hero_equip3 = "hero_equip3";
	public const string _hero_equip4 = "hero_equip4";
	public const string _hero_equip5 = "hero_equip5";
	/// <summary>
	/// Null until the first non-null load.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("hero");
			}
		}
		return _instance;
	}
}
