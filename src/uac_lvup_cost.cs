/*
 * Names the uac_lvup_cost columns and provides one shared CSVReader for that table, fetched lazily
 * on first use.
 */
using UnityEngine;

public class uac_lvup_cost
{
	public const string _uac_lv = "uac_lv";
	public const string _uac_up_diamond = "uac_up_diamond";
	public const string _uac_up_gold = "uac_up_gold";
	public const string _cost_ID = "cost_ID";
	public const string _uac_success = "uac_success";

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
                    // Runs once at most, unless GetCsvData returns null, in which case a later
                    // call fetches again.
                    _instance = ConfigManager.GetCsvData("uac_lvup_cost");
                }
            }
        }
        return _instance;
    }
}
