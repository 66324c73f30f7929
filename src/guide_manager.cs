/*
 * Lazily loads the "guide_manager" table once and names its twenty-nine fields as constants,
 * sharing the reader through a double-checked, lock-guarded static cache.
 */
using UnityEngine;
using System.Xml.XPath;
using LitJson;
using System.Security.Cryptography.X509Certificates;

public class guide_manager{
	public const string _ID = "ID";
	public const string _StepID = "StepID";
	public const string _LogicType = "LogicType";
	public const string _GoID = "GoID";
	public const string _saveState = "saveState";
	public const string _level = "level";
	public const string _guide_word = "guide_word";
	public const string _EventID = "EventID";
	/// <summary>
	/// EventIDArg1 to EventIDArg3 follow EventID, and closeUIEventArg1 follows closeUIEvent; each
	/// argument field's name is its base field's name plus "Arg" and a number.
	/// </summary>
	public const string _EventIDArg1 = "EventIDArg1";
	public const string _EventIDArg2 = "EventIDArg2";
	public const string _EventIDArg3 = "EventIDArg3";
	/// <summary>
	/// StateID and StateID1 are distinct fields; the digit follows the name directly, with no
	/// underscore as in goods' object fields.
	/// </summary>
	public const string _StateID = "StateID";
	public const string _StateID1 = "StateID1";
	public const string _closeUIEvent = "closeUIEvent";
	public const string _closeUIEventArg1 = "closeUIEventArg1";
	public const string _GiveType = "GiveType";
	public const string _GiveNumber = "GiveNumber";
	public const string _specialType = "specialType";
	public const string _IsPause = "IsPause";
	public const string _ShowType = "ShowType";
	public const string _dialog = "dialog";
	public const string _finger_X = "finger_X";
	public const string _finger_Y = "finger_Y";
	public const string _dialog_X = "dialog_X";
	public const string _dialog_Y = "dialog_Y";
	public const string _BtnName = "BtnName";
	public const string _musicName = "musicName";
	public const string _tipsType = "tipsType";
	public const string _actionCloseName = "actionCloseName";
	/// <summary>
	/// Volatile so the reference assigned inside the lock is seen by threads that skip the lock.
	/// </summary>
	private static volatile CSVReader _instance = null;
	private static readonly object lockHelper = new object();
	public static CSVReader Instance()
	{
		if (_instance == null) {
			lock (lockHelper) {
				if (_instance == null)
					_instance = ConfigManager.GetCsvData("guide_manager");
			}
		}
		return _instance;
	}
}
