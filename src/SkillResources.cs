/// <summary>
/// Loads the "SkillResources" table once through ConfigManager.GetCsvData and returns that same
/// CSVReader on every Instance call. Nineteen string constants carry the key names used with it.
/// </summary>
public class SkillResources
{
    public const string _ResID = "ResID"; 
    public const string _skill_name = "skill_name"; 
    public const string _skill_icon = "skill_icon"; 
    public const string _skill_UI_icon = "skill_UI_icon"; 
    public const string _prefab_name = "prefab_name"; 
    public const string _skill_VFX = "skill_VFX"; 
    public const string _muzzle_VFX = "muzzle_VFX"; 
    public const string _Hit_body_VFX = "Hit_body_VFX"; 
    public const string _Hit_actor_VFX = "Hit_actor_VFX"; 
    public const string _buff_VFX = "buff_VFX"; 
    public const string _skill_sound_1 = "skill_sound_1"; 
    public const string _skill_sound_2 = "skill_sound_2"; 
    public const string _muzzle_sound = "muzzle_sound"; 
    public const string _Hit_body_sound = "Hit_body_sound"; 
    public const string _Hit_actor_sound = "Hit_actor_sound"; 
    public const string _skill_buff_sound = "skill_buff_sound"; 
    public const string _Camera_shake = "Camera_shake"; 
    public const string _prefab_res1 = "prefab_res1"; 
    public const string _prefab_res2 = "prefab_res2"; 

    /// <summary>
    /// Starts null and is set only inside the lock, never reset, so the first non-null result is
    /// kept for as long as the class is loaded.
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
                    // If this call throws, the lock statement releases lockHelper and _instance
                    // stays null, so the next call retries.
                    _instance = ConfigManager.GetCsvData("SkillResources");
                }
            }
        }
        return _instance;
    }
}
