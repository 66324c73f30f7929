using UnityEngine;

/// <summary>
/// Declares no column names. It only caches one CSVReader for the wpn_compatible table, which is
/// fetched from ConfigManager on the first Instance call.
/// </summary>
public class wpn_compatible
{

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
                    _instance = ConfigManager.GetCsvData("wpn_compatible");
                }
            }
        }
        return _instance;
    }
}
