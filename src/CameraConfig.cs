/// <summary>
/// Names the columns of the CameraConfig table and hands out one shared CSVReader for it. Callers
/// pass a constant as the column argument of the reader's getters, e.g. Instance().getFloatById(id,
/// CameraConfig._moveSpeed); an unknown ID or an empty cell reads as "-1", which the numeric
/// getters turn into -1.
/// </summary>
public class CameraConfig
{


    public const string _ID = "ID";
    public const string _Enable = "Enable";
    public const string _originPos = "originPos";                        //坐标偏移 X，Y，Z
    public const string _targetObj = "targetObj";                        //指定目标参考系
    public const string _moveType = "moveType";                          //瞬间移动 | 跟随移动
    public const string _moveDelay = "moveDelay";                        //开始移动起始时间
    public const string _moveSpeed = "moveSpeed";                        //移动速度
    public const string _OrgFOV = "OrgFOV";                              //起始FOV
    public const string _TargetFOV = "TargetFOV";                        //结束FOV
    public const string _ChangeType = "ChangeType";                      //变化模式 线性 | IN_OUT
    public const string _ChangeDelay = "ChangeDelay";                    //FOV变化的其实时间 
    public const string _ChangeTime = "ChangeTime";                      //变化所需要的时间
    public const string _originDir = "originDir";                        //起始方向
    public const string _targetDir = "targetDir";                        //结束方向
    public const string _rotateType = "rotateType";                      //旋转模式 线性 | IN_OUT
    public const string _rotateDelay = "rotateDelay";                    //旋转的起始时间
    public const string _rotateSpeed = "rotateSpeed";                    //旋转的速度
    public const string _FadeIn = "FadeIn";                              //覆盖界面的淡入时间
    public const string _FadeOut = "FadeOut";                            //覆盖界面的淡出时间
    public const string _disenableTime = "disenableTime";                //状态变更必须为false的时间

    /// <summary>
    /// Marked volatile so that a thread which skips the lock in Instance still sees the assigned
    /// reader.
    /// </summary>
    private static volatile CSVReader _instance = null;

    private static readonly object lockHelper = new object();

    /// <summary>
    /// Loads the table on the first call under a double-checked lock; a null result is not kept, so
    /// later calls try again.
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
                    _instance = ConfigManager.GetCsvData("CameraConfig");
                }
            }
        }

        return _instance;
    }
}
