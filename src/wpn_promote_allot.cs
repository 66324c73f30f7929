using UnityEngine;

/// <summary>
/// Names the wpn_promote_allot columns and shares one lazily fetched CSVReader for the table. Each
/// row is keyed by wpn_ID and describes seven parts. Each part has three columns: a value, a
/// picture and a name.
/// </summary>
public class wpn_promote_allot
{
	public const string _wpn_ID = "wpn_ID";
	/// <summary>
	/// Part 1 sets the pattern for the whole list: wpn_parts_N, then wpn_parts_N_pic and
	/// wpn_parts_N_name, repeated for N from 1 to 7 in that order.
	/// </summary>
	public const string _wpn_parts_1 = "wpn_parts_1";
	public const string _wpn_parts_1_pic = "wpn_parts_1_pic";
	public const string _wpn_parts_1_name = "wpn_parts_1_name";
	public const string _wpn_parts_2 = "wpn_parts_2";
	public const string _wpn_parts_2_pic = "wpn_parts_2_pic";
	public const string _wpn_parts_2_name = "wpn_parts_2_name";
	public const string _wpn_parts_3 = "wpn_parts_3";
	public const string _wpn_parts_3_pic = "wpn_parts_3_pic";
	public const string _wpn_parts_3_name = "wpn_parts_3_name";
	public const string _wpn_parts_4 = "wpn_parts_4";
	public const string _wpn_parts_4_pic = "wpn_parts_4_pic";
	public const string _wpn_parts_4_name = "wpn_parts_4_name";
	public const string _wpn_parts_5 = "wpn_parts_5";
	public const string _wpn_parts_5_pic = "wpn_parts_5_pic";
	public const string _wpn_parts_5_name = "wpn_parts_5_name";
	public const string _wpn_parts_6 = "wpn_parts_6";
	public const string _wpn_parts_6_pic = "wpn_parts_6_pic";
	public const string _wpn_parts_6_name = "wpn_parts_6_name";
	public const string _wpn_parts_7 = "wpn_parts_7";
	public const string _wpn_parts_7_pic = "wpn_parts_7_pic";
	public const string _wpn_parts_7_name = "wpn_parts_7_name";

    /// <summary>
    /// Volatile, so that threads doing the lock-free check see the reader once it has been
    /// assigned.
    /// </summary>
    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Only the thread that still finds null after locking fetches the table.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("wpn_promote_allot");
                }
            }
        }
        return _instance;
    }
}
