/*
 * Shares one lazily loaded reader for the "gifts" table and names its eight fields as constants.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class gifts{
	public const string _ID = "ID";
	public const string _name = "name";
	public const string _pic = "pic";
	public const string _pic_popo_up = "pic_popo_up";
	public const string _describe = "describe";
	public const string _script = "script";
	public const string _script_beizhu = "script_beizhu";
	/// <summary>
	/// Same value as the goods_ID constants in goods, honorshop and guide.
	/// </summary>
	public const string _goods_ID = "goods_ID";
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// Returns the cached reader, loading it under the lock only while it is still null.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("gifts");
			}
		}
		return _instance;
	}
}
