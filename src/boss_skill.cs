/// <summary>
/// Provides the "boss_skill" table as a single cached CSVReader, fetched on the first Instance call
/// under a lock. Six numbered param keys each pair with a matching p1_name to p6_name key, so every
/// slot N has a value key and a name key.
/// </summary>
public class boss_skill
{
    public const string _skill_ID = "skill_ID"; 
    public const string _skill_type = "skill_type"; 
    public const string _skill_name = "skill_name"; 
    public const string _param_1 = "param_1"; 
    public const string _p1_name = "p1_name"; 
    public const string _param_2 = "param_2"; 
    public const string _p2_name = "p2_name"; 
    public const string _param_3 = "param_3"; 
    public const string _p3_name = "p3_name"; 
    public const string _param_4 = "param_4"; 
    public const string _p4_name = "p4_name"; 
    public const string _param_5 = "param_5"; 
    public const string _p5_name = "p5_name"; 
    public const string _param_6 = "param_6"; 
    public const string _p6_name = "p6_name"; 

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
                    // A null result is not cached, so the next call repeats this fetch.
                    _instance = ConfigManager.GetCsvData("boss_skill");
                }
            }
        }
        return _instance;
    }
}
