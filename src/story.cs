/*
 * Names the columns of the story table and provides one shared CSVReader for it. The reader is
 * fetched from ConfigManager on first use under a lock.
 */
using UnityEngine;

public class story
{
	public const string _ID = "ID";
	public const string _level = "level";
	public const string _trigger = "trigger";
	public const string _trigger_remark = "trigger_remark";
	public const string _people = "people";
	public const string _people_name = "people_name";
	public const string _dialogue = "dialogue";
	public const string _voice = "voice";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                // Re-checked inside the lock, so only one thread fetches the table when several
                // ask at once.
                if (_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("story");
                }
            }
        }
        return _instance;
    }
}
