using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

/// <summary>
/// Column names of the growUp table. Each value is the column name as it appears in the table.
/// </summary>
public class growUp{
	public const string _ID = "ID";
	public const string _level = "level";
	public const string _award = "award";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("growUp");
			}
		}
		return _instance;
	}
}
