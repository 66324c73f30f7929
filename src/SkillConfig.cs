/// <summary>
/// Holds the "SkillConfig" table as a single lazily created CSVReader and lists twenty-three string
/// constants for it. Instance is the only entry point. The first call fetches the table through
/// ConfigManager.GetCsvData under a lock, and later calls return the stored reference without
/// locking.
/// </summary>
public class SkillConfig
{
    public const string _skill_ID = "skill_ID"; 
    public const string _skill_type = "skill_type"; 
    public const string _skill_ResID = "skill_ResID"; 
    public const string _skill_highestlevel = "skill_highestlevel"; 
    public const string _skill_name = "skill_name"; 
    public const string _skill_describe = "skill_describe"; 
    public const string _skill_damage = "skill_damage"; 
    public const string _damage_scale = "damage_scale"; 
    public const string _damage_times = "damage_times"; 
    public const string _skill_duration = "skill_duration"; 
    public const string _damage_space = "damage_space"; 
    public const string _skill_CD = "skill_CD"; 
    public const string _warning_icon = "warning_icon"; 
    public const string _warning_duration = "warning_duration"; 
    public const string _AI_skill_type = "AI_skill_type"; 
    public const string _condition = "condition"; 
    public const string _AI_skill_duration = "AI_skill_duration"; 
    public const string _skill_buffID = "skill_buffID"; 
    public const string _skill_level = "skill_level"; 
    public const string _TargetType = "TargetType"; 
    public const string _param_1 = "param_1"; 
    public const string _param_2 = "param_2"; 
    public const string _param_3 = "param_3"; 

    /// <summary>
    /// volatile lets the outer null test read the field without the lock and still see a reference
    /// published by another thread.
    /// </summary>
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
                    // If GetCsvData returns null, _instance stays null, and every later call takes
                    // the lock and tries again.
                    _instance = ConfigManager.GetCsvData("SkillConfig");
                }
            }
        }
        return _instance;
    }
}
