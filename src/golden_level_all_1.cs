/*
 * Lazily loads the "golden_level_all_1" table once and names its nineteen fields. It declares one
 * field, player_pt, that golden_level_all_2 through golden_level_all_5 lack; their other eighteen
 * match these.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class golden_level_all_1{
	public const string _no = "no";
	public const string _player_born_point = "player_born_point";
	public const string _player_move_point = "player_move_point";
	public const string _BattleGroundCenter = "BattleGroundCenter";
	public const string _reward_coin = "reward_coin";
	public const string _reward_exp = "reward_exp";
	public const string _border_up = "border_up";
	public const string _border_down = "border_down";
	public const string _border_left = "border_left";
	public const string _border_right = "border_right";
	public const string _enemy_blindageHP = "enemy_blindageHP";
	public const string _player_blindageHP = "player_blindageHP";
	public const string _level_mode = "level_mode";
	public const string _drums_ID = "drums_ID";
	public const string _drums_points = "drums_points";
	public const string _cannon_ID = "cannon_ID";
	public const string _cannon_points = "cannon_points";
	public const string _items_multiply = "items_multiply";
	/// <summary>
	/// Only this class among the five golden_level_all tables has this constant, so code handling
	/// player_pt has to reference golden_level_all_1 directly.
	/// </summary>
	public const string _player_pt = "player_pt";
	/// <summary>
	/// Double-checked cache: volatile so a thread reading it outside the lock sees the complete
	/// reference, and a null load leaves it null so the next call retries.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("golden_level_all_1");
			}
		}
		return _instance;
	}
}
