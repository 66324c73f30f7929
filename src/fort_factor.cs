/*
 * Caches the "fort_factor" table reader behind a double-checked lazy getter and names its three
 * fields: no, name and data.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class fort_factor{
	public const string _no = "no";
	public const string _name = "name";
	public const string _data = "data";
	/// <summary>
	/// Marked volatile so a thread reading it outside the lock sees the finished reference.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("fort_factor");
			}
		}
		return _instance;
	}
}
