/// <summary>
/// Gives lazy, once-only access to the "SkillPromote" table through Instance and declares nineteen
/// key strings for it. Many values match SkillConfig's constants, but each class owns its own
/// copies. SkillPromote._skill_ID and SkillConfig._skill_ID are therefore separate members with the
/// same value.
/// </summary>
public class SkillPromote
{
    public const string _skill_ID_all = "skill_ID_all"; 
    public const string _skill_ID = "skill_ID"; 
    public const string _skill_lv = "skill_lv"; 
    public const string _skill_limit = "skill_limit"; 
    public const string _skill_limit_describe = "skill_limit_describe"; 
    public const string _skill_type = "skill_type"; 
    public const string _skill_name = "skill_name"; 
    public const string _skill_describe = "skill_describe"; 
    public const string _skill_ResID = "skill_ResID"; 
    public const string _skill_damage = "skill_damage"; 
    public const string _damage_times = "damage_times"; 
    public const string _damage_scale = "damage_scale"; 
    public const string _skill_duration = "skill_duration"; 
    public const string _damage_space = "damage_space"; 
    public const string _skill_CD = "skill_CD"; 
    public const string _skill_buffID = "skill_buffID"; 
    public const string _cost_ID = "cost_ID"; 
    public const string _skill_gold = "skill_gold"; 
    public const string _skill_diamond = "skill_diamond"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            // The lock is taken only while _instance is still null, so after the first non-null
            // fetch Instance costs one field read.
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("SkillPromote");
                }
            }
        }
        return _instance;
    }
}
