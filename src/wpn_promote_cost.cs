using UnityEngine;

/// <summary>
/// Names the wpn_promote_cost columns and caches one CSVReader for that table. Its rows are keyed
/// by weapon type, part type and part level, and hold the diamond, gold, cost-id and success
/// columns.
/// </summary>
public class wpn_promote_cost
{
	public const string _ID = "ID";
	public const string _wpn_type = "wpn_type";
	public const string _wpn_parts_type = "wpn_parts_type";
	public const string _wpn_parts_lv = "wpn_parts_lv";
	public const string _wpn_up_diamond = "wpn_up_diamond";
	public const string _wpn_up_gold = "wpn_up_gold";
	public const string _cost_ID = "cost_ID";
	public const string _wpn_success = "wpn_success";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Fetched at most once per successful load. A null result is retried on the next
                // call.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("wpn_promote_cost");
                }
            }
        }
        return _instance;
    }
}
