/*
 * Names the uac_skill table's columns and lazily fetches one shared CSVReader for it. Each row is
 * keyed by uac_skill_active, the same column name that the uac table declares.
 */
using UnityEngine;

public class uac_skill
{
	public const string _uac_skill_active = "uac_skill_active";
	public const string _uac_skill_active_name = "uac_skill_active_name";
	/// <summary>
	/// Two description columns, numbered 1 and 2.
	/// </summary>
	public const string _uac_skill_active_describe1 = "uac_skill_active_describe1";
	public const string _uac_skill_active_describe2 = "uac_skill_active_describe2";
	public const string _uac_skill_active_step = "uac_skill_active_step";
	public const string _uac_skill_active_time = "uac_skill_active_time";
	public const string _uac_skill_active_cd = "uac_skill_active_cd";
	public const string _uac_skill_active_ui = "uac_skill_active_ui";
	public const string _uac_skill_active_fight = "uac_skill_active_fight";
	public const string _uac_skill_active_effect = "uac_skill_active_effect";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Executed only by the first thread to find the reader null while holding
                // lockHelper.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("uac_skill");
                }
            }
        }
        return _instance;
    }
}
