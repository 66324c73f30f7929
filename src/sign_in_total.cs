/*
 * Names the sign_in_total table's columns and lazily loads one shared CSVReader for it through
 * ConfigManager. Readers look up cells by passing these constants as column keys.
 */
using UnityEngine;

public class sign_in_total
{
	public const string _ID = "ID";
	public const string _day = "day";
	public const string _items_nub = "items_nub";
	/// <summary>
	/// Three item slots follow. Each slot has type, ID, count and name columns, and the suffix 1, 2
	/// or 3 picks the slot.
	/// </summary>
	public const string _items_type1 = "items_type1";
	public const string _items_ID1 = "items_ID1";
	public const string _items_nub1 = "items_nub1";
	public const string _items_name1 = "items_name1";
	public const string _items_type2 = "items_type2";
	public const string _items_ID2 = "items_ID2";
	public const string _items_nub2 = "items_nub2";
	public const string _items_name2 = "items_name2";
	public const string _items_type3 = "items_type3";
	public const string _items_ID3 = "items_ID3";
	public const string _items_nub3 = "items_nub3";
	public const string _items_name3 = "items_name3";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // If GetCsvData hands back null, _instance stays null and the next call tries the
                // fetch again.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("sign_in_total");
                }
            }
        }
        return _instance;
    }
}
