/// <summary>
/// 解析BUFF配置表
/// </summary>
public class BuffConfig
{
    /// <summary>
    /// Each constant is a column title exactly as it appears in the table's header line; pass it as
    /// the typeName argument of the CSVReader getters.
    /// </summary>
    public const string _BuffID = "BuffID";
    public const string _buff_type = "buff_type";
    public const string _Buff_describe = "Buff_describe";
    public const string _probability = "probability";
    public const string _Targetobject = "Targetobject";
    public const string _mode = "mode";
    public const string _buff_damage = "buff_damage";
    public const string _buff_total = "buff_total";
    public const string _buff_duration = "buff_duration";
    public const string _buff_space = "buff_space";
    public const string _Buff_Radius = "Buff_Radius";
    public const string _AI_skill_type = "AI_skill_type";
    public const string _condition = "condition";
    public const string _AI_skill_duration = "AI_skill_duration";
	public const string _Buff_level = "Buff_level";

    /// <summary>
    /// Marked volatile so that a thread which skips the lock in Instance still sees the fully
    /// assigned reader.
    /// </summary>
    private static volatile CSVReader _instance = null;

    private static readonly object lockHelper = new object();

    /// <summary>
    /// Loads the table on the first call under a double-checked lock and returns the same reader
    /// afterwards; a null result is not kept, so the next call tries again.
    /// </summary>
    public static CSVReader Instance()
    {
        if (_instance == null)
        {
            lock (lockHelper)
            {
                if (_instance == null)
                {
                    //加载表
                    _instance = ConfigManager.GetCsvData("BuffConfig");
                }
            }
        }

        return _instance;
    }
}
