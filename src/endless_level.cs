/// <summary>
/// Fetches the "endless_level" table once and returns the same CSVReader afterwards, with eighteen
/// key strings. Among them are four border keys (up, down, left, right) and blindage HP keys for
/// enemy and player. Drums and cannon each come as an ID/points pair.
/// </summary>
public class endless_level
{
    public const string _no = "no"; 
    public const string _player_born_point = "player_born_point"; 
    public const string _player_move_point = "player_move_point"; 
    public const string _BattleGroundCenter = "BattleGroundCenter"; 
    public const string _reward_coin = "reward_coin"; 
    public const string _reward_exp = "reward_exp"; 
    public const string _border_up = "border_up"; 
    public const string _border_down = "border_down"; 
    public const string _border_left = "border_left"; 
    public const string _border_right = "border_right"; 
    public const string _enemy_blindageHP = "enemy_blindageHP"; 
    public const string _player_blindageHP = "player_blindageHP"; 
    public const string _level_mode = "level_mode"; 
    public const string _drums_ID = "drums_ID"; 
    public const string _drums_points = "drums_points"; 
    public const string _cannon_ID = "cannon_ID"; 
    public const string _cannon_points = "cannon_points"; 
    public const string _items_multiply = "items_multiply"; 

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();

    /// <summary>
    /// Concurrent first callers block on lockHelper, and all but the first find _instance set at
    /// the inner check.
    /// </summary>
    public static CSVReader Instance()
    {
        if(_instance == null)
        {
            lock (lockHelper)
            {
                if(_instance == null)
                {
                    _instance = ConfigManager.GetCsvData("endless_level");
                }
            }
        }
        return _instance;
    }
}
