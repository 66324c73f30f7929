/// <summary>
/// Fetches the "drop" table once through ConfigManager.GetCsvData and returns that shared CSVReader
/// on every later call. Its thirty-two constants are _drop_ID, _remarks and ten numbered triples of
/// drop_ID, drop_nub and drop_weight.
/// </summary>
public class drop
{
    public const string _drop_ID = "drop_ID"; 
    public const string _remarks = "remarks"; 
    /// <summary>
    /// The triples run from suffix 1 to 10; slot 3, for example, is _drop_ID3, _drop_nub3 and
    /// _drop_weight3. Each value equals its constant name without the underscore, so a key for any
    /// slot can also be built as the base name plus the slot number.
    /// </summary>
    public const string _drop_ID1 = "drop_ID1"; 
    public const string _drop_nub1 = "drop_nub1"; 
    public const string _drop_weight1 = "drop_weight1"; 
    public const string _drop_ID2 = "drop_ID2"; 
    public const string _drop_nub2 = "drop_nub2"; 
    public const string _drop_weight2 = "drop_weight2"; 
    public const string _drop_ID3 = "drop_ID3"; 
    public const string _drop_nub3 = "drop_nub3"; 
    public const string _drop_weight3 = "drop_weight3"; 
    public const string _drop_ID4 = "drop_ID4"; 
    public const string _drop_nub4 = "drop_nub4"; 
    public const string _drop_weight4 = "drop_weight4"; 
    public const string _drop_ID5 = "drop_ID5"; 
    public const string _drop_nub5 = "drop_nub5"; 
    public const string _drop_weight5 = "drop_weight5"; 
    public const string _drop_ID6 = "drop_ID6"; 
    public const string _drop_nub6 = "drop_nub6"; 
    public const string _drop_weight6 = "drop_weight6"; 
    public const string _drop_ID7 = "drop_ID7"; 
    public const string _drop_nub7 = "drop_nub7"; 
    public const string _drop_weight7 = "drop_weight7"; 
    public const string _drop_ID8 = "drop_ID8"; 
    public const string _drop_nub8 = "drop_nub8"; 
    public const string _drop_weight8 = "drop_weight8"; 
    public const string _drop_ID9 = "drop_ID9"; 
    public const string _drop_nub9 = "drop_nub9"; 
    public const string _drop_weight9 = "drop_weight9"; 
    public const string _drop_ID10 = "drop_ID10"; 
    public const string _drop_nub10 = "drop_nub10"; 
    public const string _drop_weight10 = "drop_weight10"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Instance reads the volatile field once without locking. Only a null result leads to the
    /// lock, a second check and the fetch.
    /// </summary>
    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("drop");
                }
            }
        }
        return _instance;
    }
}
