/*
 * Names the columns of the uac table and shares one CSVReader for it, fetched once from
 * ConfigManager. The row keys include skill and prefab columns, so a row's values can be passed to
 * the uac_skill and uac_prefab tables.
 */
using UnityEngine;

public class uac
{
	public const string _uac_id = "uac_id";
	public const string _uac_name = "uac_name";
	public const string _uac_price = "uac_price";
	public const string _uac_goodsid = "uac_goodsid";
	public const string _uac_describe = "uac_describe";
	public const string _uac_skill_reactive = "uac_skill_reactive";
	public const string _uac_skill_reactive_describe = "uac_skill_reactive_describe";
	public const string _uac_skill_reactive_step = "uac_skill_reactive_step";
	public const string _uac_skill_active = "uac_skill_active";
	/// <summary>
	/// Three numbered pupils_lock columns, one per slot 1 to 3.
	/// </summary>
	public const string _pupils_lock_1 = "pupils_lock_1";
	public const string _pupils_lock_2 = "pupils_lock_2";
	public const string _pupils_lock_3 = "pupils_lock_3";
	public const string _uac_prefab = "uac_prefab";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Fetched only when the reader is still null after the lock is taken, so racing
                // first calls produce one fetch.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("uac");
                }
            }
        }
        return _instance;
    }
}
