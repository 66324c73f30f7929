/*
 * Names the wpnBallistic table's columns and caches a single CSVReader for it, fetched from
 * ConfigManager on first demand.
 */
using UnityEngine;

public class wpnBallistic
{
	public const string _BallisticID = "BallisticID";
	public const string _B_V0 = "B_V0";
	public const string _B_time = "B_time";
	public const string _B_V1 = "B_V1";
	public const string _B_G = "B_G";
	public const string _B_Lerp = "B_Lerp";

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
                    // The inner null check keeps concurrent first calls from fetching the table
                    // twice.
                    _instance = ConfigManager.GetCsvData("wpnBallistic");
                }
            }
        }
        return _instance;
    }
}
