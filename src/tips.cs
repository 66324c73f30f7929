/*
 * Gives the tips table's two column names and a lazily fetched, shared CSVReader for that table.
 */
using UnityEngine;

public class tips
{
	public const string _ID = "ID";
	public const string _tips_word = "tips_word";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        // The unlocked check lets calls after the first skip the lock entirely.
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("tips");
                }
            }
        }
        return _instance;
    }
}
