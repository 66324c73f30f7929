/*
 * Same eleven fields as golden_level_1, but bound to the "golden_level_2" table and cached in its
 * own static field.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class golden_level_2{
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
	/// Null until the first non-null load; a null load result leaves it null, so the next call
	/// locks and retries.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		// Once a reader is cached, calls return here without touching the lock.
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("golden_level_2");
			}
		}
		return _instance;
	}
}
