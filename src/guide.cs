/*
 * Lazily loads the "guide" table once and names its thirty-eight fields. guide_manager names a
 * separate table whose field names partly overlap these, such as dialog, finger_X and guide_word.
 * Instance caches the reader in a volatile static field behind a double-checked lock.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class guide{
	public const string _ID = "ID";
	public const string _ingore = "ingore";
	public const string _skip = "skip";
	public const string _guide_order = "guide_order";
	public const string _together = "together";
	public const string _guide_step = "guide_step";
	public const string _finger = "finger";
	public const string _finger_ctrl = "finger_ctrl";
	public const string _guide_role = "guide_role";
	public const string _dialog = "dialog";
	public const string _button = "button";
	/// <summary>
	/// finger_X, finger_Y, dialog_X and dialog_Y have the same values as guide_manager's constants
	/// of the same names.
	/// </summary>
	public const string _finger_X = "finger_X";
	public const string _finger_Y = "finger_Y";
	public const string _dialog_X = "dialog_X";
	public const string _dialog_Y = "dialog_Y";
	public const string _guide_word = "guide_word";
	public const string _camera = "camera";
	public const string _camera_object = "camera_object";
	public const string _level = "level";
	public const string _level_out = "level_out";
	public const string _conditions_start = "conditions_start";
	public const string _conditions_finish = "conditions_finish";
	public const string _masking = "masking";
	public const string _unlock_UI = "unlock_UI";
	public const string _start_UI = "start_UI";
	public const string _pause = "pause";
	public const string _BUFF = "BUFF";
	public const string _camera_word = "camera_word";
	/// <summary>
	/// wpn_ID and wpn_star share their values with the fort_mode and golden_mode fields of the same
	/// names.
	/// </summary>
	public const string _wpn_ID = "wpn_ID";
	public const string _wpn_star = "wpn_star";
	public const string _musicId = "musicId";
	public const string _god_state = "god_state";
	public const string _send_diamond = "send_diamond";
	/// <summary>
	/// Same value as the goods_ID constants in goods, gifts and honorshop.
	/// </summary>
	public const string _goods_ID = "goods_ID";
	public const string _skipNext = "skipNext";
	public const string _lockFire = "lockFire";
	public const string _openAimPointEff = "openAimPointEff";
	public const string _send_item = "send_item";
	/// <summary>
	/// Stays null until a load returns non-null; before that, each call takes the lock and loads
	/// again.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	/// <summary>
	/// After the first non-null load, each call returns the same reader without taking the lock.
	/// </summary>
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("guide");
			}
		}
		return _instance;
	}
}
