/// <summary>
/// Lazily builds one shared CSVReader per configuration table, with each class pairing a set of
/// public string constants with a static Instance accessor. On the first call, Instance takes that
/// class's private lock, asks ConfigManager.GetCsvData for the table by name and stores the result
/// in a volatile static field; later calls return the stored reader without locking. Classes share
/// no state and need no call order, and no table is requested until its own Instance is first
/// called. The mode class instead derives from CSVReader, creates and loads itself, and stores the
/// object only once Load has returned.
/// </summary>
public class item_shop
{
    /// <summary>
    /// Each constant's text matches its name without the leading underscore. C# copies const values
    /// into the code that uses them, so editing a value here reaches other assemblies only after
    /// they are rebuilt.
    /// </summary>
    public const string _ID = "ID";
    public const string _item_type = "item_type";
    public const string _item_ID = "item_ID";
    public const string _item_name = "item_name";
    public const string _item_describe = "item_describe";
    public const string _item_number = "item_number";
    public const string _out_price = "out_price";
    public const string _out_unit = "out_unit";
    public const string _in_price = "in_price";
    public const string _in_unit = "in_unit";
    public const string _unlock_word = "unlock_word";

    /// <summary>
    /// Cached reader for the item_shop table, null until an Instance call stores a non-null result.
    /// It is volatile so a thread taking the lock-free path reads the reference that another thread
    /// wrote inside the lock.
    /// </summary>
    private static volatile CSVReader _instance = null;
    /// <summary>
    /// Each class has its own lock object, so loading this table never waits on a load of another
    /// table in this file. Being private and readonly, no outside code can lock on it or replace
    /// it.
    /// </summary>
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Example: two threads call while _instance is null. Both pass the outer check and one enters
    /// the lock and loads. The other enters afterwards, finds the stored reader at the inner check
    /// and returns it without loading a second time.
    /// </summary>
    public static CSVReader Instance()
    {
        // Fast path: once a reader is stored, calls return here without touching the lock.
        if (null == _instance)
        {
            lock (lockHelper)
            {
                // Checked again inside the lock because another thread may have stored a reader
                // while this one was waiting.
                if (null == _instance)
                {
                    // A null result is not cached, so the next call asks GetCsvData again. If the
                    // call throws, the exception leaves the lock and _instance stays null.
                    _instance = ConfigManager.GetCsvData("item_shop");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Same layout as item_shop, holding the item_special_bullet constants and its own cached reader
/// and lock.
/// </summary>
public class item_special_bullet
{
    public const string _item_ID = "item_ID";
    public const string _items_pic = "items_pic";
    public const string _item_type = "item_type";
    public const string _wpn_ID = "wpn_ID";
    public const string _item_name = "item_name";
    public const string _fixed_damage = "fixed_damage";
    public const string _Percent_damage = "Percent_damage";
    public const string _item_number = "item_number";
    public const string _item_price = "item_price";
    public const string _item_word = "item_word";

    /// <summary>
    /// Static initialisers run before the class is first used, so the first Instance call always
    /// finds this field null.
    /// </summary>
    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // The table name is a string literal, not one of the constants above, so
                    // renaming a constant never changes which table is requested.
                    _instance = ConfigManager.GetCsvData("item_special_bullet");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Constants for the item_use table: _item_damage_lower and _item_damage_upper are two separate
/// keys, as are _shot_gap, _shot_time and _shot_wpn.
/// </summary>
public class item_use
{
    public const string _item_ID = "item_ID";
    public const string _item_type = "item_type";
    public const string _item_name = "item_name";
    public const string _item_range = "item_range";
    public const string _item_damage_lower = "item_damage_lower";
    public const string _item_damage_upper = "item_damage_upper";
    public const string _item_cool = "item_cool";
    public const string _item_HP = "item_HP";
    public const string _item_weight = "item_weight";
    public const string _atk_angle = "atk_angle";
    public const string _shot_gap = "shot_gap";
    public const string _shot_time = "shot_time";
    public const string _shot_wpn = "shot_wpn";
    public const string _item_price = "item_price";
    public const string _item_nub = "item_nub";
    public const string _item_describe = "item_describe";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Returns the same reader object to every caller after the first successful load, so any
    /// change a caller makes to it is seen by all others.
    /// </summary>
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Runs only under the lock and only while _instance is null, so concurrent
                    // first callers share whichever reader this line stores.
                    _instance = ConfigManager.GetCsvData("item_use");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Constants for the items table use the items_ prefix, except _id_star; the reader is cached
/// exactly as in the classes above.
/// </summary>
public class items
{
    public const string _items_ID = "items_ID";
    public const string _items_type = "items_type";
    public const string _items_subtype = "items_subtype";
    public const string _items_value = "items_value";
    public const string _items_value_color = "items_value_color";
    public const string _items_name = "items_name";
    public const string _items_describe = "items_describe";
    public const string _items_sell = "items_sell";
    public const string _items_buy = "items_buy";
    public const string _items_use = "items_use";
    public const string _items_get = "items_get";
    public const string _items_get_word = "items_get_word";
    public const string _items_pic = "items_pic";
    public const string _items_prefabs = "items_prefabs";
    public const string _id_star = "id_star";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Nothing in this class clears _instance, so once a reader is stored it is returned for the
    /// rest of the process.
    /// </summary>
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("items");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// The only class here with exactly two constants, _lan_id and _word, plus the usual lazily loaded
/// reader.
/// </summary>
public class language
{
    public const string _lan_id = "lan_id";
    public const string _word = "word";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // The first caller pays the loading cost and later lookups reuse the stored
                    // reader.
                    _instance = ConfigManager.GetCsvData("language");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Constants for the level table, grouped by number: condition_1 to condition_4, obj_1 to obj_3 and
/// unlock_1 to unlock_3 each have a _type and a _param key, and itms_1 to itms_3 each pair with an
/// items_N_weight key.
/// </summary>
public class level
{
    public const string _id = "id";
    public const string _no = "no";
    /// <summary>
    /// This constant also names the table. Instance passes _level to GetCsvData, so changing this
    /// text changes both the key and the table that is loaded.
    /// </summary>
    public const string _level = "level";
    public const string _playscene = "playscene";
    public const string _name = "name";
    public const string _BattleGroundCenter = "BattleGroundCenter";
    public const string _image = "image";
    public const string _condition_1_type = "condition_1_type";
    public const string _condition_1_param = "condition_1_param";
    public const string _condition_2_type = "condition_2_type";
    public const string _condition_2_param = "condition_2_param";
    public const string _condition_3_type = "condition_3_type";
    public const string _condition_3_param = "condition_3_param";
    public const string _condition_4_type = "condition_4_type";
    public const string _condition_4_param = "condition_4_param";
    public const string _energy = "energy";
    public const string _time = "time";
    public const string _obj_1_type = "obj_1_type";
    public const string _obj_1_param = "obj_1_param";
    public const string _obj_2_type = "obj_2_type";
    public const string _obj_2_param = "obj_2_param";
    public const string _obj_3_type = "obj_3_type";
    public const string _obj_3_param = "obj_3_param";
    public const string _reward_coin = "reward_coin";
    public const string _reward_exp = "reward_exp";
    public const string _unlock_1_type = "unlock_1_type";
    public const string _unlock_1_param = "unlock_1_param";
    public const string _unlock_2_type = "unlock_2_type";
    public const string _unlock_2_param = "unlock_2_param";
    public const string _unlock_3_type = "unlock_3_type";
    public const string _unlock_3_param = "unlock_3_param";
    public const string _border_up = "border_up";
    public const string _border_down = "border_down";
    public const string _border_left = "border_left";
    public const string _border_right = "border_right";
    public const string _enemy_blindageHP = "enemy_blindageHP";
    public const string _player_blindageHP = "player_blindageHP";
    public const string _level_mode = "level_mode";
    public const string _drums_ID = "drums_ID";
    public const string _cannon_ID = "cannon_ID";
    public const string _player_move_point = "player_move_point";
    public const string _items_multiply = "items_multiply";
    public const string _level_mode_loading = "level_mode_loading";
    public const string _BOSS_level = "BOSS_level";
    /// <summary>
    /// The item keys are spelled itms_N while their weights use items_N_weight, and the constants
    /// keep that spelling.
    /// </summary>
    public const string _itms_1 = "itms_1";
    public const string _items_1_weight = "items_1_weight";
    public const string _itms_2 = "itms_2";
    public const string _items_2_weight = "items_2_weight";
    public const string _itms_3 = "itms_3";
    public const string _items_3_weight = "items_3_weight";
    public const string _renew = "renew";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Same double-checked load as the other classes; the only difference is that the table name
    /// comes from the _level constant.
    /// </summary>
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData(_level);
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _level_mode has the same text as level._level_mode, but the two classes keep separate readers
/// for separate tables. Besides that key there is one victory key and three numbered defeat keys.
/// </summary>
public class levelEnd
{
    public const string _level_mode = "level_mode";
    public const string _victory = "victory";
    public const string _defeat_1 = "defeat_1";
    public const string _defeat_2 = "defeat_2";
    public const string _defeat_3 = "defeat_3";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("levelEnd");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Constants and lazily loaded reader for the levelGuide table.
/// </summary>
public class levelGuide
{
    public const string _id = "id";
    public const string _arrived = "arrived";
    public const string _killed = "killed";
    public const string _fire = "fire";
    public const string _enemyname = "enemyname";
    public const string _special = "special";
    public const string _blood1 = "blood1";
    public const string _blood1_guide = "blood1_guide";
    public const string _guideKilled = "guideKilled";
    public const string _born_delay = "born_delay";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Calling levelGuide.Instance loads only this table; level and levelUI stay
                    // unloaded until their own Instance is called.
                    _instance = ConfigManager.GetCsvData("levelGuide");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _map_Page, _map_Pic and _map_Title_Pic, then five X/Y key pairs numbered 1 to 5.
/// </summary>
public class levelUI
{
    public const string _map_Page = "map_Page";
    public const string _map_Pic = "map_Pic";
    public const string _map_Title_Pic = "map_Title_Pic";
    public const string _level_1_X = "level_1_X";
    public const string _level_1_Y = "level_1_Y";
    public const string _level_2_X = "level_2_X";
    public const string _level_2_Y = "level_2_Y";
    public const string _level_3_X = "level_3_X";
    public const string _level_3_Y = "level_3_Y";
    public const string _level_4_X = "level_4_X";
    public const string _level_4_Y = "level_4_Y";
    public const string _level_5_X = "level_5_X";
    public const string _level_5_Y = "level_5_Y";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    /// <summary>
    /// Any thread may call this. Only calls made while _instance is still null contend for
    /// lockHelper.
    /// </summary>
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("levelUI");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Holds both _id and _ID, whose texts differ only in case, and both _level and _level_ID; keep
/// them distinct when editing.
/// </summary>
public class level_all
{
    public const string _id = "id";
    public const string _fileo = "fileo";
    public const string _level_ID = "level_ID";
    public const string _ID = "ID";
    public const string _level = "level";
    public const string _wave = "wave";
    public const string _enemy_number = "enemy_number";
    public const string _spawn_delay = "spawn_delay";
    public const string _spawn_pos = "spawn_pos";
    public const string _attack_pos = "attack_pos";
    public const string _drop_id = "drop_id";
    public const string _enemy_ID = "enemy_ID";
    public const string _pm_delay = "pm_delay";
    public const string _pm_spawn = "pm_spawn";
    public const string _pm_move = "pm_move";
    public const string _pm_ID = "pm_ID";
    public const string _drop_id_active = "drop_id_active";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Loads the level_all table, which is separate from the table loaded by
                    // level.Instance.
                    _instance = ConfigManager.GetCsvData("level_all");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Four constants: _ID, _name, _tempCondition1 and _alwaysCondition1.
/// </summary>
public class level_lock
{
    public const string _ID = "ID";
    public const string _name = "name";
    public const string _tempCondition1 = "tempCondition1";
    public const string _alwaysCondition1 = "alwaysCondition1";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("level_lock");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// After the title and picture keys come _reward_nub and five numbered triples _reward_typeN,
/// _reward_IDN and _reward_numberN, for N from 1 to 5. The reward class declares the same sixteen
/// reward keys under its own reader.
/// </summary>
public class level_title
{
    public const string _ID = "ID";
    public const string _level_name_pic = "level_name_pic";
    public const string _level_name = "level_name";
    public const string _level_pic = "level_pic";
    public const string _level_hard = "level_hard";
    public const string _level_unlock = "level_unlock";
    public const string _reward_nub = "reward_nub";
    public const string _reward_type1 = "reward_type1";
    public const string _reward_ID1 = "reward_ID1";
    public const string _reward_number1 = "reward_number1";
    public const string _reward_type2 = "reward_type2";
    public const string _reward_ID2 = "reward_ID2";
    public const string _reward_number2 = "reward_number2";
    public const string _reward_type3 = "reward_type3";
    public const string _reward_ID3 = "reward_ID3";
    public const string _reward_number3 = "reward_number3";
    public const string _reward_type4 = "reward_type4";
    public const string _reward_ID4 = "reward_ID4";
    public const string _reward_number4 = "reward_number4";
    public const string _reward_type5 = "reward_type5";
    public const string _reward_ID5 = "reward_ID5";
    public const string _reward_number5 = "reward_number5";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("level_title");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _lottery_ID and _lottery_ID2 are separate keys, and _object_frame has the same text as
/// shop._object_frame.
/// </summary>
public class lottery
{
    public const string _ID = "ID";
    public const string _lottery_type = "lottery_type";
    public const string _lottery_ID = "lottery_ID";
    public const string _lottery_pic = "lottery_pic";
    public const string _object_frame = "object_frame";
    public const string _lottery_name = "lottery_name";
    public const string _final_reward = "final_reward";
    public const string _lottery_weight = "lottery_weight";
    public const string _lottery_ID2 = "lottery_ID2";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // As with every literal-named load here, a typo in this string is not caught
                    // at compile time and shows up only when the load runs.
                    _instance = ConfigManager.GetCsvData("lottery");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _lottery_type has the same text as lottery._lottery_type, yet the two tables load through
/// separate Instance calls and locks.
/// </summary>
public class lottery_cost
{
    public const string _ID = "ID";
    public const string _lottery_type = "lottery_type";
    public const string _lottery_cost_type = "lottery_cost_type";
    public const string _cost_type = "cost_type";
    public const string _cost_ID = "cost_ID";
    public const string _cost_nub = "cost_nub";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("lottery_cost");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Six constants and the usual reader cached under this class's own lock.
/// </summary>
public class lucky
{
    public const string _ID = "ID";
    public const string _lucky_type = "lucky_type";
    public const string _lucky_nub = "lucky_nub";
    public const string _lucky_ID = "lucky_ID";
    public const string _lucky_pic = "lucky_pic";
    public const string _lucy_name = "lucy_name";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("lucky");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Five constants for the lucky_reset table: _id, _version, _cleargold, _cleardiamond and
/// _clearsign.
/// </summary>
public class lucky_reset
{
    public const string _id = "id";
    public const string _version = "version";
    public const string _cleargold = "cleargold";
    public const string _cleardiamond = "cleardiamond";
    public const string _clearsign = "clearsign";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("lucky_reset");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Besides _military_points there are four points keys: _success_points, _draw_points, _fail_points
/// and _quit_points.
/// </summary>
public class military_rank
{
    public const string _id = "id";
    public const string _military_name = "military_name";
    public const string _military_pic = "military_pic";
    public const string _military_points = "military_points";
    public const string _military_reward = "military_reward";
    public const string _success_points = "success_points";
    public const string _draw_points = "draw_points";
    public const string _fail_points = "fail_points";
    public const string _quit_points = "quit_points";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("military_rank");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Rewards are three numbered triples, _mission_reward_typeN, _mission_reward_IDN and
/// _mission_reward_numberN, for N from 1 to 3.
/// </summary>
public class mission
{
    public const string _id = "id";
    public const string _mission_ID = "mission_ID";
    public const string _active = "active";
    public const string _mission_type = "mission_type";
    public const string _mission_main_type = "mission_main_type";
    public const string _mission_name = "mission_name";
    public const string _mission_describe = "mission_describe";
    public const string _mission_complete = "mission_complete";
    public const string _mission_complete_type = "mission_complete_type";
    public const string _mission_complete_number = "mission_complete_number";
    public const string _mission_reward_type1 = "mission_reward_type1";
    public const string _mission_reward_ID1 = "mission_reward_ID1";
    public const string _mission_reward_number1 = "mission_reward_number1";
    public const string _mission_reward_type2 = "mission_reward_type2";
    public const string _mission_reward_ID2 = "mission_reward_ID2";
    public const string _mission_reward_number2 = "mission_reward_number2";
    public const string _mission_reward_type3 = "mission_reward_type3";
    public const string _mission_reward_ID3 = "mission_reward_ID3";
    public const string _mission_reward_number3 = "mission_reward_number3";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Same lazy load as above; until this runs successfully, every call goes
                    // through the lock.
                    _instance = ConfigManager.GetCsvData("mission");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Unlike every other class here, mode derives from CSVReader, declares no key constants, and its
/// Instance returns mode rather than CSVReader.
/// </summary>
public class mode : CSVReader
{
    /// <summary>
    /// Typed as mode so callers get the subclass without a cast, and volatile for the same
    /// lock-free read as the other caches.
    /// </summary>
    private static volatile mode _instance = null;
    private static readonly object lockHelper = new object();
    public static mode Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // The object is built in a local, so _instance is written only after Load has
                    // returned. A thread on the fast path therefore never sees a reader whose Load
                    // is still running.
                    mode loaded = new mode();
                    // Loads by the name "mode" on this object itself instead of calling
                    // ConfigManager.GetCsvData. If Load throws, _instance stays null and the next
                    // call starts again with a new object.
                    loaded.Load("mode");
                    // Written last, so this volatile write makes the fully loaded object visible
                    // to other threads.
                    _instance = loaded;
                }
            }
        }
        return _instance;
    }
}
/// <summary>
/// Nine constants for the name table and a reader loaded on first use.
/// </summary>
public class name
{
    public const string _id = "id";
    public const string _surname_single = "surname_single";
    public const string _surname_double = "surname_double";
    public const string _name_man = "name_man";
    public const string _name_woman = "name_woman";
    public const string _special_word = "special_word";
    public const string _mars_sbj = "mars_sbj";
    public const string _mars_pre = "mars_pre";
    public const string _mars_adv = "mars_adv";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("name");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _reward_ID is a single unnumbered key here, unlike the numbered reward groups in level_title and
/// reward.
/// </summary>
public class online_time_reward
{
    public const string _ID = "ID";
    public const string _online_time_seconds = "online_time_seconds";
    public const string _reward_ID = "reward_ID";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("online_time_reward");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _UserSign has the same text here and in pay_user, but each class loads and caches its own table.
/// </summary>
public class operate_level
{
    public const string _ID = "ID";
    public const string _level = "level";
    public const string _UserSign = "UserSign";
    public const string _conditon1 = "conditon1";
    public const string _conditon2 = "conditon2";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("operate_level");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// After _ID, _level and _sign come sixteen keys of the form levelN, for N = 6, 8, 10, 12, 15, 17,
/// 20, 23, 26, 29, 32, 35, 40, 50, 65 and 80.
/// </summary>
public class operate_star
{
    public const string _ID = "ID";
    public const string _level = "level";
    public const string _sign = "sign";
    public const string _level6 = "level6";
    public const string _level8 = "level8";
    public const string _level10 = "level10";
    public const string _level12 = "level12";
    public const string _level15 = "level15";
    public const string _level17 = "level17";
    public const string _level20 = "level20";
    public const string _level23 = "level23";
    public const string _level26 = "level26";
    public const string _level29 = "level29";
    public const string _level32 = "level32";
    public const string _level35 = "level35";
    public const string _level40 = "level40";
    public const string _level50 = "level50";
    public const string _level65 = "level65";
    public const string _level80 = "level80";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("operate_star");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Four constants: _ID, _level, _UserSign and _PaySum.
/// </summary>
public class pay_user
{
    public const string _ID = "ID";
    public const string _level = "level";
    public const string _UserSign = "UserSign";
    public const string _PaySum = "PaySum";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("pay_user");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Three constants, with the reader stored on the first call that gets a non-null result.
/// </summary>
public class physical_strength
{
    public const string _id = "id";
    public const string _buy_strength = "buy_strength";
    public const string _cost_diamond = "cost_diamond";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("physical_strength");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Unlike physical_strength, this class has no id key, only _renew_max, _store_max and _renew_time.
/// </summary>
public class physical_strength_renew
{
    public const string _renew_max = "renew_max";
    public const string _store_max = "store_max";
    public const string _renew_time = "renew_time";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("physical_strength_renew");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Constants for the pvp_rule table; _Description and _Little_des keep their capital letters in the
/// text.
/// </summary>
public class pvp_rule
{
    public const string _rule_ID = "rule_ID";
    public const string _Description = "Description";
    public const string _Little_des = "Little_des";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("pvp_rule");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Three constants for rank_name; _ranking_ID and _ranking_name are distinct from ranking_list's
/// keys.
/// </summary>
public class rank_name
{
    public const string _ID = "ID";
    public const string _ranking_ID = "ranking_ID";
    public const string _ranking_name = "ranking_name";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("rank_name");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Apart from _id and _ranking_points, keys come in numbered pairs: _points_ranking1/2,
/// _player_points1/2 and _reward_ID1/2.
/// </summary>
public class ranking_list
{
    public const string _id = "id";
    public const string _points_ranking1 = "points_ranking1";
    public const string _points_ranking2 = "points_ranking2";
    public const string _player_points1 = "player_points1";
    public const string _player_points2 = "player_points2";
    public const string _ranking_points = "ranking_points";
    public const string _reward_ID1 = "reward_ID1";
    public const string _reward_ID2 = "reward_ID2";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("ranking_list");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Same reward key set as level_title, but keyed by lower-case _id, and loaded from the reward
/// table under its own lock.
/// </summary>
public class reward
{
    public const string _id = "id";
    public const string _reward_nub = "reward_nub";
    public const string _reward_type1 = "reward_type1";
    public const string _reward_ID1 = "reward_ID1";
    public const string _reward_number1 = "reward_number1";
    public const string _reward_type2 = "reward_type2";
    public const string _reward_ID2 = "reward_ID2";
    public const string _reward_number2 = "reward_number2";
    public const string _reward_type3 = "reward_type3";
    public const string _reward_ID3 = "reward_ID3";
    public const string _reward_number3 = "reward_number3";
    public const string _reward_type4 = "reward_type4";
    public const string _reward_ID4 = "reward_ID4";
    public const string _reward_number4 = "reward_number4";
    public const string _reward_type5 = "reward_type5";
    public const string _reward_ID5 = "reward_ID5";
    public const string _reward_number5 = "reward_number5";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Only calls made while no reader is stored reach this line; after that,
                    // callers leave at the outer check.
                    _instance = ConfigManager.GetCsvData("reward");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Nine constants for the scene_item table, keyed by _item_ID.
/// </summary>
public class scene_item
{
    public const string _item_ID = "item_ID";
    public const string _name = "name";
    public const string _model = "model";
    public const string _life = "life";
    public const string _effect = "effect";
    public const string _audio = "audio";
    public const string _gold = "gold";
    public const string _buff = "buff";
    public const string _coefficient = "coefficient";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("scene_item");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// _describe and _description are separate keys, as are _data_ID and _goods_ID.
/// </summary>
public class shop
{
    public const string _ID = "ID";
    public const string _type = "type";
    public const string _name = "name";
    public const string _shop_type = "shop_type";
    public const string _manjihuoli = "manjihuoli";
    public const string _price = "price";
    public const string _object_frame = "object_frame";
    public const string _pic = "pic";
    public const string _describe = "describe";
    public const string _discount_nub = "discount_nub";
    public const string _data_ID = "data_ID";
    public const string _goods_ID = "goods_ID";
    public const string _sell_icon = "sell_icon";
    public const string _sell_describe = "sell_describe";
    public const string _wpn_type_describe = "wpn_type_describe";
    public const string _description = "description";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Loads the shop table, which is separate from item_shop's table and reader.
                    _instance = ConfigManager.GetCsvData("shop");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// sign_in_28, sign_in_29 and sign_in_30 declare the same six constants, but each loads the table
/// named after its own class and keeps its own cached reader.
/// </summary>
public class sign_in_28
{
    public const string _day = "day";
    public const string _items_type = "items_type";
    public const string _items_ID = "items_ID";
    public const string _items_nub = "items_nub";
    public const string _items_name = "items_name";
    public const string _VIP_level = "VIP_level";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Each of the three sign_in classes loads independently, so calling one does
                    // not load the other two.
                    _instance = ConfigManager.GetCsvData("sign_in_28");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Same constants as sign_in_28, backed by the sign_in_29 table.
/// </summary>
public class sign_in_29
{
    public const string _day = "day";
    public const string _items_type = "items_type";
    public const string _items_ID = "items_ID";
    public const string _items_nub = "items_nub";
    public const string _items_name = "items_name";
    public const string _VIP_level = "VIP_level";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    _instance = ConfigManager.GetCsvData("sign_in_29");
                }
            }
        }
        return _instance;
    }
}

/// <summary>
/// Same constants as sign_in_28, backed by the sign_in_30 table.
/// </summary>
public class sign_in_30
{
    public const string _day = "day";
    public const string _items_type = "items_type";
    public const string _items_ID = "items_ID";
    public const string _items_nub = "items_nub";
    public const string _items_name = "items_name";
    public const string _VIP_level = "VIP_level";

    private static volatile CSVReader _instance = null;
    private static readonly object lockHelper = new object();
    public static CSVReader Instance()
    {
        if (null == _instance)
        {
            lock (lockHelper)
            {
                if (null == _instance)
                {
                    // Last table in the file, loaded the same lazy, double-checked way as the
                    // others.
                    _instance = ConfigManager.GetCsvData("sign_in_30");
                }
            }
        }
        return _instance;
    }
}
