/*
 * Lazily loads the "initial_info" table once and names its twenty-nine fields. Several follow
 * numbered patterns: wpn_all_ID/wpn_star pairs 1 to 3, equip_all_ID1 to 5, and item_ID/item_nub
 * pairs. The reader sits in a volatile static field that Instance fills under a lock on first use.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class initial_info{
	public const string _ID = "ID";
	public const string _hero_all_ID = "hero_all_ID";
	public const string _hero_EXP = "hero_EXP";
	/// <summary>
	/// Weapon slot n pairs "wpn_all_ID" + n with "wpn_star" + n, for n from 1 to 3.
	/// </summary>
	public const string _wpn_all_ID1 = "wpn_all_ID1";
	public const string _wpn_star1 = "wpn_star1";
	public const string _wpn_all_ID2 = "wpn_all_ID2";
	public const string _wpn_star2 = "wpn_star2";
	public const string _wpn_all_ID3 = "wpn_all_ID3";
	public const string _wpn_star3 = "wpn_star3";
	/// <summary>
	/// Five numbered equip_all_ID fields, whereas equip_up names a single unnumbered equip_all_ID
	/// field.
	/// </summary>
	public const string _equip_all_ID1 = "equip_all_ID1";
	public const string _equip_all_ID2 = "equip_all_ID2";
	public const string _equip_all_ID3 = "equip_all_ID3";
	public const string _equip_all_ID4 = "equip_all_ID4";
	public const string _equip_all_ID5 = "equip_all_ID5";
	public const string _gold_nub = "gold_nub";
	public const string _diamond_nub = "diamond_nub";
	public const string _item_ID1 = "item_ID1";
	public const string _item_nub1 = "item_nub1";
	public const string _item_ID2 = "item_ID2";
	public const string _item_nub2 = "item_nub2";
	public const string _item_ID3 = "item_ID3";
	public const string _item_nub3 = "item_nub3";
	public const string _item_ID4 = "item_ID4";
	public const string _sensitivity = "sensitivity";
	public const string _music = "music";
	public const string _sound_effect = "sound_effect";
	public const string _level_no = "level_no";
	public const string _guide_finger = "guide_finger";
	/// <summary>
	/// aim_assist also appears, with the same value, in fort_mode and golden_mode.
	/// </summary>
	public const string _aim_assist = "aim_assist";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// Returns the shared reader, loading it once under the lock while it is still null.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("initial_info");
			}
		}
		return _instance;
	}
}
