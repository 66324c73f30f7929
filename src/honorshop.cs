/*
 * Lazily loads the "honorshop" table once and names its fifteen fields as constants.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class honorshop{
	public const string _ID = "ID";
	public const string _type = "type";
	public const string _name = "name";
	public const string _shop_type = "shop_type";
	public const string _manjihuoli = "manjihuoli";
	public const string _price = "price";
	public const string _object_frame = "object_frame";
	public const string _pic = "pic";
	public const string _describe = "describe";
	public const string _discount_nub = "discount_nub";
	public const string _data_ID = "data_ID";
	/// <summary>
	/// Same value as the goods_ID constants in goods, gifts and guide.
	/// </summary>
	public const string _goods_ID = "goods_ID";
	public const string _sell_icon = "sell_icon";
	public const string _sell_describe = "sell_describe";
	public const string _wpn_type_describe = "wpn_type_describe";
	/// <summary>
	/// Volatile so readers outside the lock see a fully published reference.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// Loads only on first use; if the load yields null, each later call takes the lock and tries
	/// again.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("honorshop");
			}
		}
		return _instance;
	}
}
