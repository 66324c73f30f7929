/*
 * Lazily loads the "equip_up" table through ConfigManager.GetCsvData and gives every caller the
 * same CSVReader, while its string constants spell the table's field names. Instance uses
 * double-checked locking over a volatile field. Once a non-null reader is stored, concurrent first
 * callers share one load and later calls skip the lock.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class equip_up{
	public const string _equip_all_ID = "equip_all_ID";
	public const string _equip_ID = "equip_ID";
	public const string _equip_LV = "equip_LV";
	public const string _equip_diamond = "equip_diamond";
	public const string _equip_gold = "equip_gold";
	public const string _cost_ID = "cost_ID";
	public const string _equip_items_nub2 = "equip_items_nub2";
	public const string _equip_success = "equip_success";
	public const string _equip_combat_add = "equip_combat_add";
	public const string _hero_HP_add = "hero_HP_add";
	public const string _hero_def_add = "hero_def_add";
	public const string _hero_crit_add = "hero_crit_add";
	public const string _hero_reload_speed_add = "hero_reload_speed_add";
	public const string _hero_item_cool_add = "hero_item_cool_add";
	public const string _hero_speed_add = "hero_speed_add";
	public const string _hero_item_power_add = "hero_item_power_add";
	/// <summary>
	/// Stays null until a load returns non-null; a null result leaves it unset, so the next call
	/// retries the load.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("equip_up");
			}
		}
		return _instance;
	}
}
