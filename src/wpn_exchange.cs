using UnityEngine;

/// <summary>
/// Names the wpn_exchange table's two columns and hands out one shared CSVReader for it.
/// </summary>
public class wpn_exchange
{
	public const string _wpn_star = "wpn_star";
	public const string _exchange_cost = "exchange_cost";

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
                    // Reached only by the first thread that still sees null while holding the
                    // lock.
                    _instance = ConfigManager.GetCsvData("wpn_exchange");
                }
            }
        }
        return _instance;
    }
}
