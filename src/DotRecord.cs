/// <summary>
/// Column titles of the DotRecord table plus a shared CSVReader for it, loaded under a
/// double-checked lock on the first Instance call.
/// </summary>
public class DotRecord
{
    public const string _id = "id";
    public const string _type = "type";
    public const string _level = "level";
    public const string _pre_guide_point_min = "pre_guide_point_min";
    public const string _pre_guide_point_max = "pre_guide_point_max";
    public const string _pre_guide_des = "pre_guide_des";
    public const string _bianhao = "bianhao";

    private static volatile CSVReader _instance = null;

    private static readonly object lockHelper = new object();

    /// <summary>
    /// Every call returns the same reader once loading has produced one.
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
                    _instance = ConfigManager.GetCsvData("DotRecord");
                }
            }
        }

        return _instance;
    }
}
