/*
 * Lazily loads the "hero_up" table once and names its twelve fields. Six of them are _add
 * counterparts of hero fields, such as hero_HP_add for hero_HP and hero_def_add for hero_def.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class hero_up{
	public const string _hero_all_ID = "hero_all_ID";
	public const string _hero_ID = "hero_ID";
	public const string _hero_LV = "hero_LV";
	public const string _hero_combat_add = "hero_combat_add";
	public const string _hero_MaxEXP = "hero_MaxEXP";
	public const string _hero_TotalEXP = "hero_TotalEXP";
	/// <summary>
	/// hero_HP_add, hero_def_add, hero_crit_add and hero_speed_add have the same values as
	/// equip_up's constants of those names.
	/// </summary>
	public const string _hero_HP_add = "hero_HP_add";
	public const string _hero_speed_add = "hero_speed_add";
	public const string _hero_crit_add = "hero_crit_add";
	public const string _hero_wpn_add = "hero_wpn_add";
	public const string _hero_def_add = "hero_def_add";
	public const string _hero_renew_max = "hero_renew_max";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				// Rechecked inside the lock so only one thread loads the table.
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("hero_up");
			}
		}
		return _instance;
	}
}
