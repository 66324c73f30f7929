/*
 * Names the sign_in_award table's columns and lazily fetches one CSVReader for it. Every Instance
 * call after the first returns that same shared reader.
 */
using UnityEngine;

public class sign_in_award
{
	public const string _ID = "ID";
	public const string _reward_day = "reward_day";
	public const string _reward_type = "reward_type";
	public const string _reward_ID = "reward_ID";
	public const string _reward_number = "reward_number";
	public const string _img = "img";
    public const string _text = "text";

    /// <summary>
    /// Volatile, so a reader stored under the lock is visible to threads doing the unlocked null
    /// check.
    /// </summary>
    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("sign_in_award");
                }
            }
        }
        return _instance;
    }
}
