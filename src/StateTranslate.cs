/// <summary>
/// Supplies one shared CSVReader for the "StateTranslate" table, fetched on first use under a lock,
/// plus five key strings.
/// </summary>
public class StateTranslate
{
    public const string _ID = "ID"; 
    public const string _BehaveID = "BehaveID"; 
    public const string _EventID = "EventID"; 
    public const string _EndBehaveID = "EndBehaveID"; 
    public const string _ConditionID = "ConditionID"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    // Reached only by the first thread that enters the lock while the field is
                    // still null.
                    _instance = ConfigManager.GetCsvData("StateTranslate");
                }
            }
        }
        return _instance;
    }
}
