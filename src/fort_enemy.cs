/*
 * Keeps one lazily loaded, lock-guarded reader for the "fort_enemy" table and, unlike the other
 * table classes here, declares no field-name constants.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class fort_enemy{
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("fort_enemy");
			}
		}
		return _instance;
	}
}
