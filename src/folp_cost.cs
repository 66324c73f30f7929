/*
 * Gives shared, lazily loaded access to the "folp_cost" table and names its seven fields as
 * constants.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class folp_cost{
	public const string _id = "id";
	public const string _flop_times = "flop_times";
	public const string _flop_cost = "flop_cost";
	public const string _flop_cost_all = "flop_cost_all";
	public const string _gold_weight = "gold_weight";
	public const string _silver_weight = "silver_weight";
	public const string _copper_weight = "copper_weight";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			// The outer check skips the lock once the reader is loaded; this inner check stops a
			// thread that waited on the lock from loading the table a second time.
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("folp_cost");
			}
		}
		return _instance;
	}
}
