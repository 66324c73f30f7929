/*
 * Holds the tips_first column names and a single CSVReader for that table, which is fetched lazily
 * under a lock.
 */
using UnityEngine;

public class tips_first
{
	public const string _ID = "ID";
	public const string _tips_word = "tips_word";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        // After the first fetch, this check returns the cached reader without locking.
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("tips_first");
                }
            }
        }
        return _instance;
    }
}
