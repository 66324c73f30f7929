/*
 * Lazily loads the "guide_skip" table once and names its two fields, skip_ID and skip_describe.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class guide_skip{
	public const string _skip_ID = "skip_ID";
	public const string _skip_describe = "skip_describe";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// The first call that gets a non-null reader fixes it here, since nothing in this class resets
	/// it.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("guide_skip");
			}
		}
		return _instance;
	}
}
