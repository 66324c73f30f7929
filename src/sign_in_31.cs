/*
 * Names the columns of the sign_in_31 table and shares one CSVReader for it, which is fetched from
 * ConfigManager on the first Instance call.
 */
using UnityEngine;

public class sign_in_31
{
	public const string _day = "day";
	public const string _items_type = "items_type";
	public const string _items_ID = "items_ID";
	public const string _items_nub = "items_nub";
	public const string _items_name = "items_name";
	public const string _VIP_level = "VIP_level";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// The first caller takes the lock and fetches the table. Every later call returns the stored
    /// reader without locking.
    /// </summary>
    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("sign_in_31");
                }
            }
        }
        return _instance;
    }
}
