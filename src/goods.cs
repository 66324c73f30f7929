/*
 * Lazily loads the "goods" table once and names its forty-one fields as constants. Twenty-four of
 * them form eight numbered object slots, and the rest are single fields around them. Instance
 * keeps the loaded reader in a volatile static field and rechecks it inside the lock, so the table
 * is read once and then shared.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class goods{
	public const string _goods_ID = "goods_ID";
	public const string _goods_show_type = "goods_show_type";
	public const string _show_type = "show_type";
	public const string _pre_name = "pre_name";
	public const string _describe = "describe";
	public const string _word_describe = "word_describe";
	public const string _buy_limit = "buy_limit";
	public const string _rebuy = "rebuy";
	public const string _net = "net";
	public const string _unit = "unit";
	public const string _price = "price";
	public const string _price_zfb = "price_zfb";
	public const string _price_wx = "price_wx";
	/// <summary>
	/// The object fields come in eight numbered triples of type, ID and nub, _1 through _8. Slot n
	/// is spelled "object_type_" + n, "object_ID_" + n and "object_nub_" + n, so adding a ninth
	/// slot means adding three constants here.
	/// </summary>
	public const string _object_type_1 = "object_type_1";
	public const string _object_ID_1 = "object_ID_1";
	public const string _object_nub_1 = "object_nub_1";
	public const string _object_type_2 = "object_type_2";
	public const string _object_ID_2 = "object_ID_2";
	public const string _object_nub_2 = "object_nub_2";
	public const string _object_type_3 = "object_type_3";
	public const string _object_ID_3 = "object_ID_3";
	public const string _object_nub_3 = "object_nub_3";
	public const string _object_type_4 = "object_type_4";
	public const string _object_ID_4 = "object_ID_4";
	public const string _object_nub_4 = "object_nub_4";
	public const string _object_type_5 = "object_type_5";
	public const string _object_ID_5 = "object_ID_5";
	public const string _object_nub_5 = "object_nub_5";
	public const string _object_type_6 = "object_type_6";
	public const string _object_ID_6 = "object_ID_6";
	public const string _object_nub_6 = "object_nub_6";
	public const string _object_type_7 = "object_type_7";
	public const string _object_ID_7 = "object_ID_7";
	public const string _object_nub_7 = "object_nub_7";
	public const string _object_type_8 = "object_type_8";
	public const string _object_ID_8 = "object_ID_8";
	public const string _object_nub_8 = "object_nub_8";
	public const string _buy_type = "buy_type";
	/// <summary>
	/// These two constants keep different casings, "Sdk_buy_4" and "SDKID"; referencing the
	/// constants avoids retyping either spelling.
	/// </summary>
	public const string _Sdk_buy_4 = "Sdk_buy_4";
	public const string _reward_ID = "reward_ID";
	public const string _SDKID = "SDKID";
	/// <summary>
	/// Null until a load returns non-null; a null result leaves it null, so the next call locks and
	/// loads again.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("goods");
			}
		}
		return _instance;
	}
}
