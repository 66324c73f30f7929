/*
 * Lazily loads the "golden_buy" table once under a lock and names its two fields, id and
 * cost_diamond.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class golden_buy{
	public const string _id = "id";
	public const string _cost_diamond = "cost_diamond";
	/// <summary>
	/// Marked volatile so threads that skip the lock still see the fully assigned reference.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("golden_buy");
			}
		}
		return _instance;
	}
}
