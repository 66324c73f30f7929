/*
 * Shares one lazily loaded reader for the "guide_compatible" table and names its three fields: ID,
 * level and guide_ID.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class guide_compatible{
	public const string _ID = "ID";
	public const string _level = "level";
	public const string _guide_ID = "guide_ID";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// Returns the cached reader; concurrent first calls load it only once.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("guide_compatible");
			}
		}
		return _instance;
	}
}
