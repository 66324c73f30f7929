using UnityEngine;

/// <summary>
/// Declares no column names. It only caches one CSVReader for the uac_prefab table, fetched from
/// ConfigManager on the first Instance call.
/// </summary>
public class uac_prefab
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
                    _instance = ConfigManager.GetCsvData("uac_prefab");
                }
            }
        }
        return _instance;
    }
}
