/*
 * Holds the current level's play mode as a static int and turns battle outcome events into
 * end-of-battle work. Init or SetPvpGameMode must load the mode first, because every branch here
 * compares against it and its default of 0 matches no E_MODE value. Awake subscribes the handlers
 * to global events. Fail events end in EventGameFall and then ShowFailBoard, while win events end
 * in GameEnd followed by a result panel chosen by mode type. GetEnemyTarget and GetEnemyTargetRoot
 * let enemies ask what to aim at, which depends on the mode and on the game-over flag that the
 * fail paths set.
 */
using UnityEngine;

public class GameModeManager : MonoBehaviour
{
    //模式
    public enum E_MODE
    {
        /// <summary>
        /// Stored and compared as its int value, and m_gameMode is read from the level_mode config
        /// column, so these numbers have to match what that column holds.
        /// </summary>
        NONE = -1,
        NORMAL = 1, //普通模式 杀完所有敌人 结束游戏
        BUST = 2, //生存模式 英雄死亡结束游戏
        SAVE_PEOPLE = 3, //保护模式 击杀完所有敌人 或者 英雄死亡 均视为结束游戏  ppt方案
        DARK_KILL = 4, //暗杀模式 直接扣减数量
        GUARD = 5, //守卫模式 不停刷怪   击杀完所有敌人 均视为结束游戏  ppt方案
        BOSS = 6,
    }

    private static GameModeManager m_instance;

    private GameModeManager() { }

    /// <summary>
    /// Lazily creates a GameObject carrying this component on first use. AddComponent runs Awake at
    /// once, so the event handlers are registered before the instance is returned. m_instance is
    /// assigned only here.
    /// </summary>
    public static GameModeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                GameObject go = new GameObject("GameModeManager");
                m_instance = go.AddComponent<GameModeManager>();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Static, so the mode outlives the manager object and is shared by every caller. It stays 0
    /// until Init or SetPvpGameMode runs.
    /// </summary>
    private static int m_gameMode;

    public static int GameMode
    {
        get { return m_gameMode; }
    }

    //初始化游戏模式
    public void Init()
    {
        // Maps the adventure level number to its level id, then reads that row's level_mode
        // column.
        m_gameMode = level.Instance().getIntById(GlobalLevelData.GetAdventrureLevelId((int)GlobalLevelData.Instance.levelNum), "level_mode");
    }

    internal void SetPvpGameMode(int levelNum)
    {
        // Has no effect outside asynchronous PVP, leaving both levelNum and the mode unchanged.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            GlobalLevelData.Instance.levelNum = levelNum;
            // PVP levels are looked up directly, with the level number as a string key, without
            // the adventure id mapping that Init uses.
            m_gameMode = GlobalLevelData.Instance.GetLevelConfigData().getIntById(levelNum.ToString(), "level_mode");
        }
    }

    private void Awake()
    {
        // OnDestroy removes each handler registered here, using the same event name and method.
        // GAMEFAIL_NODEAD is both sent and handled inside this class.
        vp_GlobalEvent.Register(EventName.POPSUCESSBOARD, new vp_GlobalCallback(ShowSucessBoard));
        vp_GlobalEvent.Register(EventName.POPFAILBOARD, new vp_GlobalCallback(ShowFailBoard));
        vp_GlobalEvent.Register(EventName.GAMEFAIL_NODEAD, new vp_GlobalCallback(EventGameFall));
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMEFAIL_MODE, new vp_GlobalCallback<EnemyModel>(EventGameFailMode));
        vp_GlobalEvent<EnemyModel>.Register(EventName.GAMESUCESS_MODE, new vp_GlobalCallback<EnemyModel>(EventGameSucessMode));
        vp_GlobalEvent<bool>.Register(EventName.DISABLE_BATTLEUI, new vp_GlobalCallback<bool>(DisableBattleUI));
        vp_GlobalEvent.Register(EventName.ENDLESS_BOARD, new vp_GlobalCallback(ShowEndLessBoard));
        vp_GlobalEvent.Register(EventName.GOLDEN_BOARD, new vp_GlobalCallback(ShowGoldenSucessBoard));
        vp_GlobalEvent.Register(EventName.END_PVP_BOARD, new vp_GlobalCallback(EndPvpBoard));
        vp_GlobalEvent<PvpBoardData, int>.Register(EventName.UPDATE_PVP_SUECCESS_HONOR, new vp_GlobalCallback<PvpBoardData, int>(EventUpdatePvpHonor));
        vp_GlobalEvent<int>.Register(EventName.GAME_START, GameStart);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.POPSUCESSBOARD, new vp_GlobalCallback(ShowSucessBoard));
        vp_GlobalEvent.Unregister(EventName.POPFAILBOARD, new vp_GlobalCallback(ShowFailBoard));
        vp_GlobalEvent.Unregister(EventName.GAMEFAIL_NODEAD, new vp_GlobalCallback(EventGameFall));
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMEFAIL_MODE, new vp_GlobalCallback<EnemyModel>(EventGameFailMode));
        vp_GlobalEvent<EnemyModel>.Unregister(EventName.GAMESUCESS_MODE, new vp_GlobalCallback<EnemyModel>(EventGameSucessMode));
        vp_GlobalEvent<bool>.Unregister(EventName.DISABLE_BATTLEUI, new vp_GlobalCallback<bool>(DisableBattleUI));
        vp_GlobalEvent.Unregister(EventName.ENDLESS_BOARD, new vp_GlobalCallback(ShowEndLessBoard));
        vp_GlobalEvent.Unregister(EventName.GOLDEN_BOARD, new vp_GlobalCallback(ShowGoldenSucessBoard));
        vp_GlobalEvent.Unregister(EventName.END_PVP_BOARD, new vp_GlobalCallback(EndPvpBoard));
        vp_GlobalEvent<PvpBoardData, int>.Unregister(EventName.UPDATE_PVP_SUECCESS_HONOR, new vp_GlobalCallback<PvpBoardData, int>(EventUpdatePvpHonor));
        vp_GlobalEvent<int>.Unregister(EventName.GAME_START, GameStart);
    }

    // Each battle counts from zero, however it was entered.
    private void GameStart(int _hide)
    {
        GameStatistics.ResetData();
    }

    /// <summary>
    /// 获取关卡完成目标数
    /// </summary>
    /// <param name="et"></param>
    /// <returns></returns>
    public int GetLevelTarget(EnemyModel.E_ENEMY_TYPE et)
    {
        // Stays 0 in every mode except DARK_KILL.
        int targetNum = 0;
        CSVReader enemyNodeConfig = GlobalLevelData.Instance.GetLevelDataData();
        if (m_gameMode == (int)E_MODE.DARK_KILL)
        {
            for (int i = 0; i < enemyNodeConfig.num(); i++)
            {
                string row = enemyNodeConfig.get(i, "enemy_ID");
                int type = enemy.Instance().getIntById(row, "enemy_type");
                int num = enemyNodeConfig.getInt(i, "level");
                // Counts rows whose enemy type matches et and whose level column is one above the
                // scroll level count. With a scroll count of 2, only rows with level 3 are
                // counted.
                if (type == (int)et && GlobalLevelData.Instance.GetScrollLevelCount() == num - 1)
                {
                    targetNum++;
                }
            }
        }
        return targetNum;
    }

    /// <summary>
    /// 任务失败
    /// </summary>
    /// <param name="enemyModel"></param>
    private void EventGameFailMode(EnemyModel enemyModel)
    {
        // SAVE_PEOPLE and GUARD share the F1 end screen and DARK_KILL uses F2, and each sets the
        // game-over flag first. NORMAL, BOSS and any other value fall through with no effect.
        if (m_gameMode == (int)E_MODE.SAVE_PEOPLE || m_gameMode == (int)E_MODE.GUARD)
        {
            PlayerDataManager.GetInstance().m_IsGameOver = true;
            EndModeF1.Instance.SetModel(enemyModel, ChooseTextHandle.getFontContent(474));
        }
        else if (m_gameMode == (int)E_MODE.DARK_KILL)
        {
            PlayerDataManager.GetInstance().m_IsGameOver = true;
            EndModeF2.Instance.SetModel(enemyModel, ChooseTextHandle.getFontContent(475));
        }
        else if (m_gameMode == (int)E_MODE.BUST)
        {
            // Survival mode takes the generic fail route instead, which EventGameFall handles
            // through Awake's registration.
            vp_GlobalEvent.Send(EventName.GAMEFAIL_NODEAD);//任务失败、主角没死
        }
    }

    /// <summary>
    /// 任务成功
    /// </summary>
    private void EventGameSucessMode(EnemyModel enemyModel)
    {
        // The mode type is checked in the order adventure, golden, async PVP. Any other mode type
        // ends nothing here.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            if (m_gameMode == (int)E_MODE.DARK_KILL)
            {
                // Only DARK_KILL sets the total, counting escaping enemies for the current scroll
                // level through GetLevelTarget before SetModel. BOSS and the remaining modes take
                // the same path without it.
                EndModeS1.Instance.TotalCount = GetLevelTarget(EnemyModel.E_ENEMY_TYPE.ESCAPEENMEY);
                EndModeS1.Instance.SetModel(enemyModel);
                GameEnd();
            }
            else if (m_gameMode == (int)E_MODE.BOSS)
            {
                EndModeS1.Instance.SetModel(enemyModel);
                GameEnd();
            }
            else
            {
                EndModeS1.Instance.SetModel(enemyModel);
                GameEnd();
            }
        }
        else if (GlobalLevelData.Instance.IsGolden())
        { 
            EndModeS1.Instance.SetModel(enemyModel);
            GameEnd();
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            EndModeS1.Instance.SetModel(enemyModel);
            GameEnd();
        }
    }

    public bool HavePeople()
    {
        // True for the same two modes that EventGameFailMode sends to the F1 screen.
        bool change = GameMode == (int)E_MODE.SAVE_PEOPLE || GameMode == (int)E_MODE.GUARD;
        return change;
    }

    /// <summary>
    /// 获取敌人的攻击目标
    /// </summary>
    /// <returns></returns>
    public Transform GetEnemyTarget(int head)
    {
        // Stays null in GUARD mode when no people with logic id "1" exists.
        Transform trans = null;
        //保护模式  攻击的是非主角小人
        if (m_gameMode == (int)E_MODE.GUARD)
        {
            EnemyModel em = EnemyBornManager.Instance.GetPeople("1");//"1" 逻辑id
            if (em != null)
            {
                // head selects the aim point: 1 for the hit point, 2 for the first body point,
                // anything else for a fallback. Unity's object truth test also treats destroyed
                // objects as missing, so a destroyed point falls back to the model's own
                // transform.
                if (head == 1)
                {
                    if (em.HitPoint)
                    {
                        trans = em.HitPoint.transform;
                    }
                    else
                    {
                        trans = em.transform;
                    }
                }
                else if (head == 2)
                {
                    if (em.BodyPoint != null && em.BodyPoint.Length > 0)
                    {
                        if (em.BodyPoint[0])
                        {
                            trans = em.BodyPoint[0].transform;
                        }
                        else
                        {
                            trans = em.transform;
                        }
                    }
                    else
                    {
                        // With no body point array, and for any head other than 1 or 2, the
                        // manager's own transform is returned rather than the people's.
                        trans = this.transform;
                    }
                }
                else
                {
                    trans = this.transform;
                }
            }
        }
        //其他的情况下  攻击的是主角
        else
        {
            // The player data comes from whichever listener answers GETPLAYERDATA.
            PlayerData pd = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            if (head == 1)
            {
                if (pd.HitPoint)
                {
                    trans = pd.HitPoint.transform;
                }
                else
                {
                    trans = pd.transform;
                }
            }
            else if (head == 2)
            {
                if (pd.BodyPoint != null)
                {
                    if (pd.BodyPoint)
                    {
                        trans = pd.BodyPoint.transform;
                    }
                    else
                    {
                        trans = pd.transform;
                    }
                }
                else
                {
                    trans = pd.transform;
                }
            }
            else
            {
                trans = pd.transform;
            }
        }
        return trans;
    }

    /// <summary>
    /// 获取敌人攻击的游戏物体 
    /// 只有主角死亡了 清除
    /// </summary>
    /// <returns></returns>
    public Transform GetEnemyTargetRoot()
    {
        // Once any fail path has set m_IsGameOver, enemies get null and lose their root target.
        if (!PlayerDataManager.GetInstance().m_IsGameOver)
        {
            PlayerData pd = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
            return pd.PlayerRoot.transform;
        }
        return null;
    }

    /// <summary>
    /// 游戏失败  没有死
    /// </summary>
    private void ShowFailBoard()
    {
        // Pauses first, then records the failure in the total and today's counters and counts one
        // fought level in the daily data. ShowSucessBoard adds the same daily count, but only on
        // an adventure win, while this runs for every mode type.
        PauseGameManager.Instance().PauseGame();
        SaveManager.saveFailNum();
        SaveManager.Instance.SaveTodayFaileNum(1);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_fightLevel, 1);

    }
    private void DisableBattleUI(bool disable)
    {
        // disable true hides the scope and joystick, and false shows them again. The joystick is
        // found by the path Canvas/joyStickControl under the scene UI, so that path must exist.
        vp_GlobalEvent<bool>.Send(EventName.OPENSNIPEGLASS, !disable);
        Transform joyStickControl = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/joyStickControl");
        joyStickControl.gameObject.SetActive(!disable);
    }
    /// <summary>
    /// 游戏失败  没有死
    /// </summary>
    private void EventGameFall()
    {
        // The flag is set first so that GetEnemyTargetRoot already returns null while enemies are
        // being stopped. The fail board event is sent last, after the battle UI and event mask are
        // torn down.
        PlayerDataManager.GetInstance().m_IsGameOver = true;
        EnemyBornManager.Instance.StopAllEnemys();
        DisableBattleUI(true);


        vp_GlobalEvent.Send(EventName.SETPLAYERHP);
        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        vp_GlobalEvent.Send(EventName.POPFAILBOARD);
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    private void GameEnd()
    {
        // Shared by every win path. Unlike the fail path, it does not set m_IsGameOver, and it
        // ends by broadcasting GAME_END.
        GameStatistics.SetKillAllEnemy();
        EnemyBornManager.Instance.StopAllEnemys();
        DisableBattleUI(true);

        BattleUIManager.Instance.HideEventMask(false, BattleUIManager.HideMaskType.E_commom);
        vp_GlobalEvent.Send(EventName.GIVEUPFIRE);
        vp_GlobalEvent.Send(EventName.SETPLAYERHP);
        vp_GlobalEvent.Send(EventName.GAME_END);
    }

    /// <summary>
    /// 打开无尽波次胜利界面
    /// </summary>
    private void ShowEndLessBoard()
    {
        // Runs the common win teardown, then turns on the second success image inside
        // Canvas/resultSucess.
        GameEnd();
        Transform successLayer = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
        //设置无尽波次对应的图片显示
        GameObject successEndless = successLayer.Find("resultSucessImage2").gameObject;
        successEndless.SetActive(true);
    }

    /// <summary>
    /// 游戏胜利
    /// </summary>
    private void ShowSucessBoard()
    {
        // Only adventure wins update the success and daily counters and the chapter achievement.
        // Golden and PVP hand off to their own boards, which call GameEnd themselves.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            SaveManager.saveSuccessNum();
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_fightLevel, 1);
            GameEnd();
            //成就统计
            UDActMgr.Instance.StatisticsData(EN_CDTYPE.Act_Chapter, 1);

            // The success image is switched on 0.1 seconds later in ShowAdventureSucess, after
            // GameEnd has run.
            TimerUtil.In(0.1f, ShowAdventureSucess);
        }
        else if (GlobalLevelData.Instance.IsGolden())
        {
            ShowGoldenSucessBoard();
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            ShowPvpSucessBoard();
        }
    }

    void ShowAdventureSucess()
    {
        Transform successLayer = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
        GameObject successEndless = successLayer.Find("resultSucessImage").gameObject;
        successEndless.SetActive(true);
    }

    void ShowGoldenSucessBoard()
    {
        // Also reached directly through GOLDEN_BOARD, so it pauses and ends the battle itself
        // before loading the panel under Canvas/resultSucess.
        PauseGameManager.Instance().PauseGame();
        GameEnd();
        //加载成功界面
        Transform result = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
        RectTransform panel = new RectTransform();
        // E_Golden5 gets the CatDogSuccess panel, on which SetCatDog is called only while
        // m_catDogIsOpen is true. Every other golden type gets GoldenSuccess.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5)
        {
            panel = BattleUIManager.Instance.InitUI(result, "battleui/CatDogSuccess");
            panel.gameObject.name = "CatDogSuccess";
            panel.gameObject.AddComponent<SucessBoardManager4>();
            if (GlobalData.m_catDogIsOpen)
            {
                panel.GetComponent<SucessBoardManager4>().SetCatDog();
            }
        }
        else
        {
            panel = BattleUIManager.Instance.InitUI(result, "battleui/GoldenSuccess");
            panel.gameObject.name = "GoldenSuccess";
            panel.gameObject.AddComponent<SucessBoardManager3>();
        }
    }

    void ShowPvpSucessBoard()
    {
        GameEnd();
        // Ends the battle, then calls PvpAccount with 1, the value this win path always passes.
        PVP_Manager.Instance.PvpAccount(1);
    }

    void EventUpdatePvpHonor(PvpBoardData data, int _deduct)
    {
        // Builds the PVP success panel on demand when the honor update arrives, then passes both
        // the board data and _deduct to its manager.
        Transform result = EnemyBornManager.Instance.m_sceneUI.transform.Find("Canvas/resultSucess");
        RectTransform panel = BattleUIManager.Instance.InitUI(result, "battleui/PvpSuccess");
        panel.gameObject.name = "PvpSuccess";
        panel.gameObject.AddComponent<SucessBoardPvpManager>();
        panel.gameObject.GetComponent<SucessBoardPvpManager>().UpdatePvpResult(data , _deduct);
    }

    void EndPvpBoard()
    {
        // Unlike a repeat, this clears the statistics and sets m_nextScene to MenuScene and
        // m_isExitFormBattle before using RepeatBattle's scene load.
        GameStatistics.ResetData();
        GlobalLevelData.Instance.m_nextScene = "MenuScene";
        GlobalData.m_isExitFormBattle = true;
        RepeatBattle();
    }

    // A result board's repeat: m_nextScene still names this battle's scene.
    public void RepeatBattle()
    {
        // Loads the loading scene, resumes the game paused by the result boards, clears the audio
        // pool and tells the player data manager that the battle is over.
        Application.LoadLevel("loading");
        PauseGameManager.Instance().ResumeGame();
        AudioMusicManager.ClearPool();
        PlayerDataManager.GetInstance().BattleOver();
    }

}
