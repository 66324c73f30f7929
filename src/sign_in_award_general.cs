using UnityEngine;

/// <summary>
/// Lists the sign_in_award_general columns and hands out a shared, lazily fetched CSVReader for
/// that table. The column names match sign_in_award's, but the table and cached reader are
/// separate.
/// </summary>
public class sign_in_award_general
{
	public const string _ID = "ID";
	public const string _reward_day = "reward_day";
	public const string _reward_type = "reward_type";
	public const string _reward_ID = "reward_ID";
	public const string _reward_number = "reward_number";
	public const string _img = "img";
	public const string _text = "text";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // The inner check stops a second fetch when two threads both passed the outer
                // check while the reader was still null.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("sign_in_award_general");
                }
            }
        }
        return _instance;
    }
}
