/// <summary>
/// Loads the "cost" table once and returns the same reader after that. Besides _cost_ID and
/// _cost_type, the constants form four numbered triples of obj_type, obj_ID and obj_nub; slot 2,
/// for example, is _obj_type_2, _obj_ID_2 and _obj_nub_2.
/// </summary>
public class cost
{
    public const string _cost_ID = "cost_ID"; 
    public const string _cost_type = "cost_type"; 
    public const string _obj_type_1 = "obj_type_1"; 
    public const string _obj_ID_1 = "obj_ID_1"; 
    public const string _obj_nub_1 = "obj_nub_1"; 
    public const string _obj_type_2 = "obj_type_2"; 
    public const string _obj_ID_2 = "obj_ID_2"; 
    public const string _obj_nub_2 = "obj_nub_2"; 
    public const string _obj_type_3 = "obj_type_3"; 
    public const string _obj_ID_3 = "obj_ID_3"; 
    public const string _obj_nub_3 = "obj_nub_3"; 
    public const string _obj_type_4 = "obj_type_4"; 
    public const string _obj_ID_4 = "obj_ID_4"; 
    public const string _obj_nub_4 = "obj_nub_4"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            // lockHelper is a private object, so no code outside this class can take this lock.
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("cost");
                }
            }
        }
        return _instance;
    }
}
