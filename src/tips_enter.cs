/*
 * Names the tips_enter table's two columns and caches one CSVReader for it, fetched on first
 * request.
 */
using UnityEngine;

public class tips_enter
{
	public const string _ID = "ID";
	public const string _tips_word = "tips_word";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // The second null check inside the lock prevents a duplicate fetch by racing
                // threads.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("tips_enter");
                }
            }
        }
        return _instance;
    }
}
