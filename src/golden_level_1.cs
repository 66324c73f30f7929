/*
 * Lazily loads the "golden_level_1" table once and names its fields. golden_level_2 through
 * golden_level_5 declare the same eleven fields and differ only in the table name they load.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class golden_level_1{
	public const string _level_ID = "level_ID";
	public const string _ID = "ID";
	public const string _level = "level";
	public const string _wave = "wave";
	public const string _enemy_number = "enemy_number";
	public const string _spawn_delay = "spawn_delay";
	public const string _spawn_pos = "spawn_pos";
	public const string _attack_pos = "attack_pos";
	public const string _drop_id_old = "drop_id_old";
	public const string _enemy_ID = "enemy_ID";
	public const string _drop_id = "drop_id";
	/// <summary>
	/// Each of the five classes has its own static cache and lock, so loading this table does not
	/// load the others.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("golden_level_1");
			}
		}
		return _instance;
	}
}
