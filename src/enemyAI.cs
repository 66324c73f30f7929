/// <summary>
/// Fetches the "enemyAI" table once and hands out the same CSVReader after that, with twenty-eight
/// key strings. Ten of them form five lowerlimit/upperlimit pairs (aim, shot, gap, aim_delay,
/// idle). The rest are single keys, including three numbered skill keys.
/// </summary>
public class enemyAI
{
    public const string _enemyAI_ID = "enemyAI_ID"; 
    /// <summary>
    /// Each pair is two independent keys, and nothing here links the lower one to the upper, so
    /// _aim_lowerlimit and _aim_upperlimit are read separately.
    /// </summary>
    public const string _aim_lowerlimit = "aim_lowerlimit"; 
    public const string _aim_upperlimit = "aim_upperlimit"; 
    public const string _aim_reload = "aim_reload"; 
    public const string _aim_move = "aim_move"; 
    public const string _reload_yes = "reload_yes"; 
    public const string _reload_no = "reload_no"; 
    public const string _shot_lowerlimit = "shot_lowerlimit"; 
    public const string _shot_upperlimit = "shot_upperlimit"; 
    public const string _shot_stay = "shot_stay"; 
    public const string _shot_move = "shot_move"; 
    public const string _shot_fire = "shot_fire"; 
    public const string _shot_other = "shot_other"; 
    public const string _gap_lowerlimit = "gap_lowerlimit"; 
    public const string _gap_upperlimit = "gap_upperlimit"; 
    public const string _aim_crouch = "aim_crouch"; 
    public const string _shot_crouch = "shot_crouch"; 
    public const string _aim_delay_lowerlimit = "aim_delay_lowerlimit"; 
    public const string _aim_delay_upperlimit = "aim_delay_upperlimit"; 
    public const string _idle_lowerlimit = "idle_lowerlimit"; 
    public const string _idle_upperlimit = "idle_upperlimit"; 
    public const string _move_idle = "move_idle"; 
    public const string _aim_idle = "aim_idle"; 
    public const string _hurt_dodge = "hurt_dodge"; 
    public const string _skill_1 = "skill_1"; 
    public const string _skill_2 = "skill_2"; 
    public const string _skill_3 = "skill_3"; 
    public const string _atk_distance = "atk_distance"; 

    /// <summary>
    /// volatile lets the unlocked read see a reader that another thread stored inside the lock.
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
                    // Only the first thread that reaches this point under the lock, with the field
                    // still null, performs the fetch.
                    _instance = ConfigManager.GetCsvData("enemyAI");
                }
            }
        }
        return _instance;
    }
}
