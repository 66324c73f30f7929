/*
 * Lists the uac_pupils table's columns and hands out one lazily fetched CSVReader for it. Later
 * calls reuse the cached reader.
 */
using UnityEngine;

public class uac_pupils
{
	public const string _id = "id";
	public const string _pupils_lv = "pupils_lv";
	public const string _pupils_type = "pupils_type";
	public const string _pupils_describe = "pupils_describe";
	public const string _pupils_nub = "pupils_nub";
	public const string _pupils_weight = "pupils_weight";
	public const string _pupils_cost = "pupils_cost";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Guarded twice: the outer check avoids locking once loaded, and this one avoids a
                // second fetch under contention.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("uac_pupils");
                }
            }
        }
        return _instance;
    }
}
