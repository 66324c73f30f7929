/*
 * Drives the title screen. Awake hides SDK-dependent buttons and keeps the audio objects alive
 * across scenes. On the first load in the process only, Awake also runs initGameData. That method
 * loads or creates the player's save, sets up the data managers in order and handles version
 * upgrades. It then starts a chain of activity requests. Start shows the canvas and music after a
 * short timer. The start button goes to the menu through the loading scene, but the StartGame call
 * after a login or more-game tap is swallowed through the static isOnClickLogin flag.
 */
using UnityEngine;
using UnityEngine.UI;
using LogSystem;
using Adunion;

public class TitleMain : MonoBehaviour 
{
    private static TitleMain m_instance;
    private Image m_StartGameImg;
    private bool m_isShow;
    private float updateTime;
    /// <summary>
    /// Static, so it stays false after the first initGameData, and later loads of the title scene
    /// skip the one-time setup.
    /// </summary>
    public static bool m_isInit = true;
    private Transform m_titleEffect;
    private Text m_gameVersion;
    public static AudioSource s_audioSource;

    public static TitleMain Instance
    {
        get { return m_instance; }
    }
    public GameObject CrcGo; 

    [SerializeField]
    private Transform m_effect;

    /// <summary>
    /// Set by login and moreGame, so the next StartGame call only clears it and returns instead of
    /// leaving the title.
    /// </summary>
    public static bool isOnClickLogin = false;

    public void login()
    {
        isOnClickLogin = true;
        SdkManager.GetInstance().sdkLogin();
    }

    public void moreGame()
    {
        isOnClickLogin = true;
        SdkManager.GetInstance().MoreGame();
    }

    public void StartGame()
    {
        Debug.Log("+++ TitleMain.StartGame");

        // Blocks leaving the title until initGameData has reached its end.
        if (m_isInit) return;

        if (isOnClickLogin)
        {
            isOnClickLogin = false;
            return;
        }

        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        Application.LoadLevel("loading");

        SaveManager.Instance.checkTodayDayOfYear();
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_login, 1);
    }

    //主界面去设置
    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    //去返回主界面
    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    //设置界面返回
    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
    }
    //去帮助界面
    public void GoHelp()
    {
    }

    /// <summary>
    /// Pulses the start prompt: alpha fades from 1 to 0 as updateTime goes from 0 to 2 seconds,
    /// then back up again. Mathf.Lerp clamps its factor, so after 2 seconds alpha is exactly 0 or
    /// 1, which the equality checks catch to flip direction and reset the timer.
    /// </summary>
    void FixedUpdate()
    {
        Color temp = m_StartGameImg.color;
        if (temp.a == 1)
        {
            m_isShow = false;
            updateTime = 0;
        }
        else if (m_StartGameImg.color.a == 0)
        {
            m_isShow = true;
            updateTime = 0;
        }
        if (!m_isShow)
        {
            updateTime += Time.deltaTime;
            m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(1f, 0, updateTime / 2));
        }
        else
        {
            updateTime += Time.deltaTime;
            m_StartGameImg.color = new Color(1, 1, 1, Mathf.Lerp(0f, 1, updateTime / 2));
        }
    }

    void Awake()
    {

        //有些sdk需要这个函数，该函数走盖章流程会调用sdk
        Debug.Log("+++ TitleMain.Awake");
        Adunion4Unity.Instance.ShowFakeLoading();

        //隐藏360登陆按钮
        if (!SdkManager.GetInstance().isShow360)
        {
            Transform logintr = transform.Find("TitleCanvas/MainPanel/Login");
            if (logintr != null)
            {
                logintr.gameObject.SetActive(false);
            }

        }

        //隐藏普通登陆
        if (!SdkManager.GetInstance().isShowLogin)
        {
            Transform logintr = transform.Find("TitleCanvas/MainPanel/Login1");
            if (logintr != null)
            {
                logintr.gameObject.SetActive(false);
            }

        }
        //隐藏切换账号
        if (!SdkManager.GetInstance().isShowMore)
        {
            Transform morega = transform.Find("TitleCanvas/MainPanel/MoreGame");
            if (morega != null)
            {
                morega.gameObject.SetActive(false);
            }

        }

        m_instance = this;
        // Keeps the screen on, then moves the shared AudioPlayer object out of scene unloading and
        // exposes its AudioSource statically.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        GameObject audioRoot = GameObject.Find("AudioPlayer");
        s_audioSource = audioRoot.GetComponent<AudioSource>();
        DontDestroyOnLoad(audioRoot);
        GlobalLevelData.Instance.Init();
        Application.targetFrameRate = 60;
        LogSystem.Logger.EnableLog = Debug.isDebugBuild;
        m_StartGameImg = this.transform.Find("TitleCanvas/MainPanel/startGame").GetComponent<Image>();
        m_titleEffect = transform.Find("uief_zhujiemiantexiao");
        m_titleEffect.gameObject.SetActive(false);
        m_gameVersion = transform.Find("TitleCanvas/MainPanel/versionsText").GetComponent<Text>();

        // The audio manager prefab is instantiated under a fixed name and is also kept across
        // scene loads.
        Object mgr = Instantiate(Resources.Load("actor/common/AudioMgr")) as GameObject;
        mgr.name = FunctionSwitch.AUDIOMGR;
        DontDestroyOnLoad(mgr);

        SdkManager.GetInstance().sdkLoading();


        // The one-time setup runs only on the first Awake of the process; initGameData clears
        // m_isInit at its end.
        if (m_isInit)
        {
            LuaInit();
            initGameData();
        }
    }

    void Start()
    {
        // PlayVoice is scheduled through TimerUtil.In with 0.5f rather than run at once.
        TimerUtil.In(0.5f, PlayVoice);
    }

    void PlayVoice()
    {
        transform.Find("TitleCanvas").gameObject.SetActive(true);
        transform.Find("ef_denglujiemian").gameObject.SetActive(true);
        // The title effect stays hidden for the e_egame SDK type.
        if (SdkManager.GetInstance().m_type == SdkManager.EN_SdkType.e_egame)
        {
            m_titleEffect.gameObject.SetActive(false);
        }
        else
        {
            m_titleEffect.gameObject.SetActive(true);
        }

        AudioMusicManager.PlayEffectByID("BG_out_music", GetComponent<AudioSource>(), 0, false, false);
    }

    /// <summary>
    /// Stops the title music when this object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        AudioMusicManager.StopEffectByID("BG_out_music");
    }

    void initGameData()
    {
        DataReportManager.instance.DataReportInit();
        BugReportManager.instance.BuglyInit();
        WeaponDataManager.instance.weaponDataInitLocal();
        ItemManager.instance.initItems();

        // A stored first-game flag of 0 means no earlier save. In that case defaults are created
        // and the flag, notice and defense log entries are written; otherwise the saved player
        // data is loaded.
        if (SaveManager.Instance.LoadFirstGame() == 0)
        {
            GlobalData.m_isNewPlayer = true;
            PlayerDataManager.GetInstance().initDefaultData();
            SaveManager.Instance.SaveFirstGame(1);
            SaveManager.Instance.SaveNotice(0);
            SaveManager.Instance.SaveDefenseLog(0);
        }
        else
        {
            GlobalData.m_isNewPlayer = false;
            PlayerDataManager.GetInstance().LoadPlayerData();
        }
        CurrencyManager.Instance.Init();
        // Compatible reads the player's weapon slots, so it has to follow the default-or-load step
        // above.
        GunDataManager.Instance.Compatible();
        SaveManager.Instance.LoadModeData();
        PlayerDataManager.GetInstance().Init();
        PlayerDataManager.GetInstance().SavePlayerData();
        EquipDataManager.Instance.Init();
        RankManager.Instance.Init();
        SaveManager.Instance.LoadOnlineData();
        EnergyMgr.Instance.Init();
        if (MarchManager.Instance.m_notFirstConnect)
        {
            MarchManager.Instance.m_notFirstConnect = false;
            MarchManager.Instance.GetMarchInfo();
        }

        SaveManager.Instance.InitGoldenTimes();

        PushManager.Instance.GetClosePointConfig(SdkManager.GetInstance().hidePoint);

        PushManager.Instance.GetShowType(SdkManager.GetInstance().showType);

        //重置全局数据
        GlobalData.m_inGame = false;//设置不是游戏中
        GlobalData.m_weaponExchangePop = true;//判断兑换弹窗是否已经弹出过本次启动时的弹窗

        //活动开启状态
        GlobalData.m_collectionActivityIsOpen = false;
        GlobalData.m_turnActivityIsOpen = false;
        GlobalData.m_qqActivityIsOpen = false;

        GlobalData.m_showDroneBoard = false;//设置无人机开始没有显示出来
        GlobalData.m_diamondBoardNoDelay = false;//钻石转盘增加或者减少
        GlobalData.m_goldBoardNoDelay = false;//金币转盘增加或者减少

        GlobalData.SettleTime = 0;

        //初始化公告板
        NoticeBoardData.Instance.NoticeList.Clear();

        //请求游戏UD数据
        TextAsset ta = (TextAsset)Resources.Load("act");
        // The bundled act JSON has every backslash stripped before SimpleJSON parses it; the UD
        // activity manager is then fed the result and its task states are set up.
        string strJson = ta.ToString();
        strJson = strJson.Replace("\\", string.Empty);
        var v = SimpleJSON.JSONNode.Parse(strJson);
        UDActMgr.Instance.RequestAct(v);
        UDActMgr.Instance.OpenAct();
        UDActMgr.Instance.InitTaskState();
        UDActMgr.Instance.RefreshTaskState();

        m_gameVersion.text = FunctionSwitch.VERSION;
        // loadVersion is the version saved by the previous run, read before saveGameVersion
        // overwrites it below; the comparisons that follow depend on that order.
        string oldVersion = SaveManager.Instance.LoadOldVersion();
        string loadVersion = SaveManager.Instance.loadGameVersion();
        GlobalData.m_lastversion = loadVersion;

        //兼容处理
        if (!string.IsNullOrEmpty(loadVersion) && loadVersion != FunctionSwitch.VERSION && FunctionSwitch.VERSION.Equals("1.1.0"))
        {
            // Reached only when a different, non-empty version was stored and the current version
            // is 1.1.0.
            SaveManager.Instance.ModeDataCompatible();
        }

        // oldVersion is written once: the current version when nothing was stored, otherwise the
        // previous run's version.
        if (string.IsNullOrEmpty(oldVersion))
        {
            if (string.IsNullOrEmpty(loadVersion))
            {
                SaveManager.Instance.SaveOldVersion(FunctionSwitch.VERSION);
            }
            else
            {
                SaveManager.Instance.SaveOldVersion(loadVersion);
            }
        }

        //判断新手引导的前置条件
        if (!GuideManager.is_guide_debug && FunctionSwitch.m_isGuide && FunctionSwitch.VERSION != loadVersion)
        {
            //存当前的月份和天数
            SaveManager.Instance.SaveAttMonthDay();

            // This runs only on a version change with the guide enabled and guide debug off. Each
            // guide_compatible row whose level equals the normal mode's unlocked level sets the
            // guide to that row's step. An unlocked level above 30 ends with step 3100 instead.
            for (int i = 0; i < guide_compatible.Instance().num(); i++)
            {
                int level_shown = guide_compatible.Instance().getIntById((i + 1).ToString(), "level");
                int guide_ID = guide_compatible.Instance().getIntById((i + 1).ToString(), "guide_ID");

                int level = SaveManager.Instance.ModeGroup[(int)ModeType.e_Normal].GetUnlockLevel();
                if (level == level_shown)
                {
                    int step = GuideSystem.getStepByID(guide_ID);
                    if (step != -1)
                    {
                        GuideSystem.Instance().setStep(step);
                        GuideSaveManager.Instance().saveStep();
                    }

                }

                if (level>30)
                {
                    GuideSystem.Instance().setStep(3100);
                    GuideSaveManager.Instance().saveStep();
                }

            }
        }

        //json静态数据更改后，若玩家本地保存数据异常
        //调用该方法
        SaveManager.Instance.saveGameVersion(FunctionSwitch.VERSION);
        // Cleared only after all the setup above has run, which is what unblocks StartGame.
        m_isInit = false;

        //初始化新手引导
        GuideSystem.Instance().init();
        //初始化被遮挡的UI
        ButtonUnblock.Instance().init();

        BuyManager.GetInstance().SupplyProccess();

        // Starts the startup request chain: type 1 here, type 2 from its callback, then the QQ
        // request. Each request goes out after the previous reply is handled, whatever that
        // reply's status.
        NetUtil.Instance.GetActivityState(OnGetCollectionConfig, 1, 3, false);
    }


    /// <summary>
    /// Spawns the CrcGo prefab under the name CRC.
    /// </summary>
    private void LuaInit()
    {
        GameObject lua = Instantiate(CrcGo) as GameObject;
        lua.name = "CRC";
    }
    private void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        //Proto DeserializeMethod
        pvp.GetActiveInfoRes collectionInfoLua = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (collectionInfoLua !=null && collectionInfoLua.status == 0)
        {
            CollectionManager.Instance.CollectActivityInfo = collectionInfoLua.collect_info;
            // The collection info is stored for any successful reply, but only state 1 goes on to
            // the new-activity check.
            if (collectionInfoLua.collect_info.state == 1)
            {
                CollectionManager.Instance.NewActJudge(collectionInfoLua);
            }
        }

        //该次方法用于保证消息发送后续执行  
        NetUtil.Instance.GetActivityState(OnGetTurnActConfig, 2, 3, false);
    }

    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {
        //Proto Method
        pvp.GetActiveInfoRes turnInfoLua = Network.PackCodec.Deserialize<pvp.GetActiveInfoRes>(_content);
        if (turnInfoLua != null && turnInfoLua.status == 0)
        {
            TurnActManager.Instance.TurnActivityInfo = turnInfoLua.turntable_info;
            GlobalData.m_turnActivityIsOpen = turnInfoLua.turntable_info.state == 1;

            UDAct ud = new UDAct();
            ud.m_status = turnInfoLua.turntable_info.state;
            // Start and end timestamps are turned into yyyy/MM/dd strings for the UDAct kept in
            // GameDefine.TURN_ACT.
            ud.m_beginTime = HttpUtility.StrToDateTime(turnInfoLua.turntable_info.start_time_stamp.ToString()).ToString("yyyy/MM/dd");
            ud.m_endTime = HttpUtility.StrToDateTime(turnInfoLua.turntable_info.end_time_stamp.ToString()).ToString("yyyy/MM/dd");
            GameDefine.TURN_ACT = ud;

            if (turnInfoLua.turntable_info.state == 1)
            {
                TurnActManager.Instance.NewActJudge(turnInfoLua);
            }
        }

        //该次方法用于保证消息发送后续执行
        GetQQConfig();
    }

    void GetQQConfig()
    {
        uint cmd = 100062;
        pvp.QueryQQActiveReq req = new pvp.QueryQQActiveReq();

        HttpUtility.Instance.HttpRequest(2, false, false,cmd, req, OnGetQQConfig);
    }

    void OnGetQQConfig(uint _cmd, byte[] _content)
    {
        pvp.QueryQQActiveRes qqInfo = Network.PackCodec.Deserialize<pvp.QueryQQActiveRes>(_content);
        if (qqInfo != null && qqInfo.status == 0)
        {
            // A state of 0 in the reply marks the QQ activity as open.
            GlobalData.m_qqActivityIsOpen = qqInfo.state == 0;
            // The server timestamp is saved only when no QQ time is stored yet, so the first value
            // seen is kept.
            if (string.IsNullOrEmpty(SaveManager.Instance.GetQQtTime()))
            {
                SaveManager.Instance.SaveQQTime(qqInfo.activeinfo.cur_timestamp.ToString());
            }
        }
    }
}
