/*
 * Builds and runs the battle HUD under this object's transform. Awake clones prefabs from
 * Resources according to GlobalLevelData's mode type, registers vp_GlobalEvent handlers for that
 * mode, and OnDestroy unregisters them using the same mode checks. The handlers spawn short-lived
 * texts and banners that DOTween animates and that TimerUtil or tween callbacks destroy. Other
 * scripts reach the manager through the static Instance to switch bullets, fire, toggle the
 * joystick and camera controller, show tips, gate the event-blocking mask by priority and keep a
 * gold counter. All of this depends on Awake having set Instance, the UI root and the cached
 * references.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BattleUIManager : MonoBehaviour
{
    /// <summary>
    /// Priorities for HideEventMask: a lower value ranks higher. Counting from E_Camera = 0,
    /// E_Pause is 8 and E_commom is 12. E_Top at -100 outranks every other member.
    /// </summary>
    public enum HideMaskType
    {
        E_Top = -100,
        E_Camera = 0,
        E_CameraRoot,
        E_PlayerRoot,
        E_Player,
        E_GameMode,
        E_EnemyMan,
        E_BulletEffect,
        E_Reborn,
        E_Pause,
        E_HP,
        E_BulletBtn,
        E_Arrive,
        E_commom,
    };

    /// <summary>
    /// Set in Awake, so it is null until an instance has woken. If several instances wake, the last
    /// one to run Awake is kept.
    /// </summary>
    public static BattleUIManager Instance
    {
        get
        {
            return m_instance;
        }
    }

    public Transform JoyRoot
    {
        get { return m_joyRoot; }
    }

    /// <summary>
    /// Lazily finds the "BossUI" child and caches its BossUIMgr, adding the component when the
    /// prefab lacks one. The child is the clone that AddAlertUI renames to "BossUI" under this
    /// transform, so this property works only after ModifyUI has run in Awake.
    /// </summary>
    public BossUIMgr BossUIMgr
    {
        get
        {
            if (m_uiBossMgr == null)
            {
                var boss = transform.Find("BossUI");
                m_uiBossMgr = boss.GetComponent<BossUIMgr>();
                if (m_uiBossMgr == null)
                {
                    m_uiBossMgr = boss.gameObject.AddComponent<BossUIMgr>();
                }
            }
            return m_uiBossMgr;
        }
    }

    void Awake()
    {
        // Instance is set first so that code reached from the rest of Awake can already use it.
        m_instance = this;
        // The battle's boards (DroneBoard, SuccessBuyBorad) pause only in this scene.
        GlobalLevelData.Instance.m_curScene = "PlayScene_";
        // Must be set before ModifyUI, because every InitUI call parents its clone to m_joyRoot.
        m_joyRoot = transform;
        m_AddBulletButton = GetComponentInChildren<AddBulletButtonPress>();
        m_changeWeapon = GetComponentInChildren<ChangeWeapon>();

        //摇杆UI
        m_sceneui = GameObject.Find("joyStickControl");
        // The joystick is optional here. When "joyStickControl" is absent, m_Joystick stays null,
        // and GetJoystick and SetTouchEnable depend on it.
        if (m_sceneui != null)
        {
            m_Joystick = m_sceneui.GetComponent<Joystick>();
            if (m_Joystick == null)
            {
                LogSystem.Logger.LogError("Get Joystick fail");
            }
        }

        if (m_UICamera == null)
        {
            m_UICamera = GameObject.Find("UICamera").GetComponent<Camera>();
        }

        if (m_camCtl == null)
        {
            m_camCtl = Camera.main.gameObject.GetComponent<FPSCameraController>();
        }

        ModifyUI();

        // The mask is looked up globally in the scene. The following call starts it hidden: the
        // owner is still E_commom, so the priority check passes.
        m_EventMask = GameObject.Find("eventPanel").transform.Find("eventImage").gameObject;
        HideEventMask(true, HideMaskType.E_commom);

        // Each mode branch subscribes a different set of handlers. OnDestroy repeats the same
        // branches, so CurModeType must not change between Awake and OnDestroy, or some handlers
        // stay registered.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            vp_GlobalEvent<EnemyModel, int, int>.Register(EventName.SCORE_SHOW, ShowScore);
            vp_GlobalEvent.Register(EventName.PLAYER_FIRST_ARRIVED, ShowNewLevel);
            vp_GlobalEvent.Register(EventName.CREATE_DRONE_SKILL, CreateDroneSkill);
            vp_GlobalEvent<bool, string>.Register(EventName.SHOW_DRONE_SKILL_TEXT, ShowDroneSkillText);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            vp_GlobalEvent.Register(EventName.PLAYER_FIRST_ARRIVED, ShowNewLevel);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            vp_GlobalEvent<DropItem>.Register(EventName.DROPITEM, ShowDropDes);
            vp_GlobalEvent.Register(EventName.PLAYER_FIRST_ARRIVED, CheckMaxCELeaseWeapon);
            vp_GlobalEvent.Register(EventName.CREATE_DRONE_SKILL, CreateDroneSkill);
            vp_GlobalEvent<bool, string>.Register(EventName.SHOW_DRONE_SKILL_TEXT, ShowDroneSkillText);
            // When GameModeManager reports HavePeople in adventure mode, the big-skill button is
            // hidden.
            if (GameModeManager.Instance.HavePeople())
            {
                Transform bigSkill = transform.Find("BigSkill");
                if (bigSkill)
                {
                    bigSkill.gameObject.SetActive(false);
                }
            }
            CreateCollectUI();
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5)
        {
            vp_GlobalEvent<int>.Register(EventName.CREATE_CATDOG_SCORE, CreatCatDogScoreText);
        }
        // The HP bar follows the player's HP and its maximum, which PlayerData sends.
        vp_GlobalEvent<float>.Register(EventName.UPDATEPROGRESS, ShowHp);
        // The same handler serves both channels. It redraws from PlayerData, so the float sent
        // with the event does not matter.
        vp_GlobalEvent<float>.Register(EventName.SET_MAX_HP, ShowHp);
        ShowDebugUI();

        // Looked up last. ShowDroneSkillText uses it, so the lookup must stay in Awake.
        m_droneSkillText = transform.Find("DroneSkillText").GetComponent<Text>();
        m_droneSkillText.gameObject.SetActive(false);
    }

    void Start()
    {
        // Start runs after every Awake, so the HP bar is drawn once PlayerData is presumably
        // reachable through GETPLAYERDATA.
        ShowHp(0);
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            // In endless mode the score is reset to 0 through SETSCORE, and the best score is
            // reread from the "maxInfinite" save entry.
            int score = 0;
            vp_GlobalEvent<int>.Send(EventName.SETSCORE, score);
            m_scoreT.text = score.ToString();
            m_highestScoreT.text = SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite").ToString();
        }
    }

    void OnDestroy()
    {
        // HP handlers are removed unconditionally, matching their unconditional registration in
        // Awake.
        vp_GlobalEvent<float>.Unregister(EventName.UPDATEPROGRESS, ShowHp);
        vp_GlobalEvent<float>.Unregister(EventName.SET_MAX_HP, ShowHp);
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            vp_GlobalEvent<EnemyModel, int, int>.Unregister(EventName.SCORE_SHOW, ShowScore);
            vp_GlobalEvent.Unregister(EventName.PLAYER_FIRST_ARRIVED, ShowNewLevel);
            vp_GlobalEvent.Unregister(EventName.CREATE_DRONE_SKILL, CreateDroneSkill);
            vp_GlobalEvent<bool, string>.Unregister(EventName.SHOW_DRONE_SKILL_TEXT, ShowDroneSkillText);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
        {
            vp_GlobalEvent.Unregister(EventName.PLAYER_FIRST_ARRIVED, ShowNewLevel);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            vp_GlobalEvent<DropItem>.Unregister(EventName.DROPITEM, ShowDropDes);
            vp_GlobalEvent.Unregister(EventName.PLAYER_FIRST_ARRIVED, CheckMaxCELeaseWeapon);
            vp_GlobalEvent.Unregister(EventName.CREATE_DRONE_SKILL, CreateDroneSkill);
            vp_GlobalEvent<bool, string>.Unregister(EventName.SHOW_DRONE_SKILL_TEXT, ShowDroneSkillText);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5)
        {
            vp_GlobalEvent<int>.Unregister(EventName.CREATE_CATDOG_SCORE, CreatCatDogScoreText);
        }
    }

    /// <summary>
    /// Handler for PLAYER_FIRST_ARRIVED, registered only in adventure mode.
    /// </summary>
    private void CheckMaxCELeaseWeapon()
    {
        // When the player is level 10 or above, the lease weapon with the highest CE is found. The
        // CE of its top-star data is compared with the combat value of m_weaponData[0]. If the
        // lease weapon is stronger, for example 5200 against 4800, the lease-weapon pop-up opens.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure
            && PlayerDataManager.GetInstance().GetPlayerLevel() >= 10)
        {
            var maxCELeaseWpnData = WeaponDataManager.instance.GetMaxCeWithLeaseWeapon();
            if (maxCELeaseWpnData != null)
            {
                var maxWpnStarMaxData = WeaponDataManager.instance.GetMaxStarWeaponMaxData(maxCELeaseWpnData.wpnStarID);
                if (maxWpnStarMaxData.CE > PlayerDataManager.GetInstance().m_weaponData[0].Weapon_all_combat)
                {
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_LeaseWeapon, true);
                }
            }
        }
    }

    //根据模式调整UI
    private void ModifyUI()
    {
        // Adds mode-specific HUD pieces, then the pieces shared by all modes. Positions are
        // anchored offsets inside m_joyRoot. Endless mode shows the best score, the current score
        // and a wave label that starts at "1", and hides item slot 5.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            RectTransform highestScoreRTF = InitUI("battleui/endlessui/highestScore");
            highestScoreRTF.anchoredPosition3D = new Vector3(932.3f, -16.5f, -1);
            m_highestScoreT = highestScoreRTF.Find("scoreText").GetComponent<Text>();
            m_highestScoreT.text = SaveManager.Instance.GetMaxScrollLevelScore("maxInfinite").ToString();

            RectTransform scoreRTF = InitUI("battleui/endlessui/ScoreDes");
            scoreRTF.anchoredPosition3D = new Vector3(1016f, -138.5f, -1);
            Text score = scoreRTF.transform.Find("Score").GetComponent<Text>();
            m_scoreT = score;

            RectTransform waveRTF = InitUI("battleui/endlessui/waveDes");
            waveRTF.anchoredPosition3D = new Vector3(0, -76, -1);
            m_waveDesT = waveRTF.Find("waveT").GetComponent<Text>();
            m_waveDesT.text = "1";


            Transform itemRoot = m_joyRoot.Find("itemManager/item_5");
            if (itemRoot)
            {
                itemRoot.gameObject.SetActive(false);
            }
        }
        else if (GlobalLevelData.Instance.IsGolden())  //金币模式
        {
            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden1)
            {
                RectTransform waveRTF = InitUI("battleui/endlessui/waveDes");
                waveRTF.anchoredPosition3D = new Vector3(0, -26, -1);
                m_waveDesT = waveRTF.Find("waveT").GetComponent<Text>();

                AddMaskUI();
            }

            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5 && GlobalData.m_catDogIsOpen)
            {
                CreateCatDogScorePanel();
            }

            RectTransform goldtopRTF = InitUI("battleui/GoldenTopPanel");
            m_GoldUITop = goldtopRTF.GetComponent<GoldUITopManager>();

            // wpn_type is read from the golden_mode table, keyed by the mode's enum value as a
            // string.
            int wpnType = golden_mode.Instance().getIntById(((int)GlobalLevelData.Instance.CurModeType).ToString(), "wpn_type");
            // Golden3, Golden4 and any mode whose wpn_type is -1 only move the gold group. The
            // other gold modes instead deactivate every child of "wp_change".
            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden3
                || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden4
                || wpnType == -1)
            {
                RectTransform adtionRTF = (RectTransform)goldtopRTF.Find("GoldGroup");
                if(adtionRTF != null)
                {
                    adtionRTF.anchoredPosition = new Vector2(-120, -88);
                }
            }
            else
            {
                RectTransform changewpn = (RectTransform)transform.Find("wp_change");
                if (changewpn)
                {
                    Transform child = null;
                    for (int i = 0; i < changewpn.childCount; i++)
                    {
                        child = changewpn.GetChild(i);
                        if (child != null)
                        {
                            child.gameObject.SetActive(false);
                        }
                    }
                }
            }

            HideItems();

        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            // Asynchronous PvP hides item slots 1 to 4 and the big skill, then adds the mask and
            // the gold panel at its own offset.
            HideItemInPvpAsyn();
            AddMaskUI();
            RectTransform goldtopRTF = InitUI("battleui/GoldenTopPanel");
            goldtopRTF.anchoredPosition3D = new Vector3(-170, -35, 0);
            m_GoldUITop = goldtopRTF.GetComponent<GoldUITopManager>();
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            // Adventure mode hides item slot 5 and shifts the gold group slightly less than gold
            // modes do (-100 against -120).
            Transform itemRoot = m_joyRoot.Find("itemManager/item_5");
            if (itemRoot)
            {
                itemRoot.gameObject.SetActive(false);
            }

            RectTransform goldtopRTF = InitUI("battleui/GoldenTopPanel");
            RectTransform adtionRTF = (RectTransform)goldtopRTF.Find("GoldGroup");
            m_GoldUITop = goldtopRTF.GetComponent<GoldUITopManager>();
            if (adtionRTF != null)
            {
                adtionRTF.anchoredPosition = new Vector2(-100, -88);
            }
        }

        // The gun skill panel is added in every mode. InitUI puts it first among siblings, so it
        // is moved last to draw above them.
        RectTransform gunSkillRTF = InitUI("battleui/GunSkill");
        gunSkillRTF.anchoredPosition3D = new Vector3(527, 238, -1);
        gunSkillRTF.SetAsLastSibling();
        gunSkillRTF.name = "GunSkill";

        AddAlertUI();
        ModifyDropUI();
    }

    private void HideItemInPvpAsyn()
    {
        HideBigSkill();

        // The loop is inclusive, so it covers item_1 through item_4. Missing slots are skipped.
        for (int i = 1; i <= 4; ++i)
        {
            Transform itemRoot = m_joyRoot.Find("itemManager/item_" + i);
            if (itemRoot)
            {
                itemRoot.gameObject.SetActive(false);
            }
        }
    }

    private void HideBigSkill()
    {
        Transform bigSkill = m_joyRoot.Find("BigSkill");
        if (bigSkill)
        {
            bigSkill.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Full-screen mask at the anchored origin, placed last so it draws over earlier siblings.
    /// </summary>
    private void AddMaskUI()
    {
        RectTransform maskUIRTF = InitUI("battleui/UIMask");
        maskUIRTF.anchoredPosition3D = Vector3.zero;
        maskUIRTF.SetAsLastSibling();
        maskUIRTF.name = "UIMask";
    }
    /// <summary>
    /// Hides the whole item bar, the big skill and the special-bullet reload button. Each one is
    /// skipped when not found.
    /// </summary>
    private void HideItems()
    {
        if (m_joyRoot != null)
        {
            Transform itemRoot = m_joyRoot.Find("itemManager");
            if (itemRoot)
            {
                itemRoot.gameObject.SetActive(false);
            }
            HideBigSkill();

            Transform reloadRoot = m_joyRoot.Find("ReloadSpecialBullet");
            if (reloadRoot)
            {
                reloadRoot.gameObject.SetActive(false);
            }
        }
    }
    //爆头以及被打警告
    private void AddAlertUI()
    {

        // Headshot, hit, warning, boss and zombie-attack overlays share one variable. Each InitUI
        // call returns a new clone, which is then placed. The boss overlay starts inactive and is
        // renamed so the BossUIMgr property can find it.
        RectTransform hiHdRTF = InitUI("battleui/hitHead");
        hiHdRTF.anchoredPosition3D = new Vector3(0, -200, 0);

        hiHdRTF = InitUI("battleui/hitDead");
        hiHdRTF.anchoredPosition3D = new Vector3(0, -200, 0);


        hiHdRTF = InitUI("battleui/waring");
        hiHdRTF.anchoredPosition3D = new Vector3(0, 160, 0);

        hiHdRTF = InitUI("battleui/BossUI");
        hiHdRTF.transform.name = "BossUI";
        hiHdRTF.anchoredPosition3D = new Vector3(0, 0, 0);
        hiHdRTF.transform.gameObject.SetActive(false);

        hiHdRTF = InitUI("battleui/ZombieAttack");
        hiHdRTF.transform.name = "ZombieAttack";
        hiHdRTF.anchoredPosition3D = new Vector3(0, 0, 0);
        hiHdRTF.gameObject.AddComponent<ZombiAttackEffect>();
    }

    /// <summary>
    /// 用于隐藏遮罩
    /// </summary>
    /// <param name="_hide"></param>
    /// <param name="_hideMaskType">隐藏遮罩类型，多个模块使用</param>
    public void HideEventMask(bool _hide, HideMaskType _hideMaskType = HideMaskType.E_commom)
    {
        // A call whose type ranks lower than the current owner is ignored. For example, after
        // HideEventMask(false, E_Pause) the owner is 8. A default-type call (12) then does
        // nothing, but HideEventMask(true, E_Pause) passes and hides the mask. Hiding resets the
        // owner to E_commom, so any type may act next. Showing records the caller as owner.
        if ((int)_hideMaskType > (int)m_hideMaskType)
        {
            return;
        }

        if (m_EventMask)
        {
            m_EventMask.SetActive(!_hide);
        }

        if (!_hide)
        {
            m_hideMaskType = _hideMaskType;
        }
        else
        {
            m_hideMaskType = HideMaskType.E_commom;
        }
    }

    // 初始化生成ui
    private RectTransform InitUI(string path)
    {
        // Shortcut that always parents to the HUD root.
        return InitUI(m_joyRoot, path);
    }

    /// <summary>
    /// The prefab at the Resources path must have a RectTransform root, or the cast throws. Passing
    /// false to SetParent keeps local layout values instead of world position. The clone becomes
    /// the first sibling, so it draws beneath existing siblings until a caller moves it.
    /// </summary>
    public RectTransform InitUI(Transform t, string path)
    {
        GameObject tempGo = Instantiate(Resources.Load(path), Vector3.zero, Quaternion.identity) as GameObject;
        tempGo.transform.SetParent(t, false);
        tempGo.transform.localScale = Vector3.one;

        RectTransform tempRTF = (RectTransform)tempGo.transform;
        tempRTF.transform.SetAsFirstSibling();//层级最下面

        return tempRTF;
    }

    //判断是否是下一关第一次让玩家到达
    private void ShowNewLevel()
    {
        // Shows the event mask only when no higher-priority owner holds it. The new-level banner
        // shows the next level, for example count 4 gives "5". In endless mode, every fifth level
        // (count % 5 == 0, such as 10) also shows the reward panel for three seconds.
        HideEventMask(false);
        int surplusLevel = (int)GlobalLevelData.Instance.GetScrollLevelCount() % 5;
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite && surplusLevel == 0)
        {
            RectTransform endlessAwardRTF = InitUI("battleui/endlessui/EndlessAward");
            endlessAwardRTF.anchoredPosition3D = new Vector3(0, 0, 0);
            endlessAwardRTF.localScale = Vector3.one * 0.8f;
            endlessAwardRTF.transform.SetAsLastSibling();
            endlessAwardRTF.gameObject.GetComponent<EndlessAward>().UpdateUI();

            // The scale tween goes from 0.8 to 0.8, so it only acts as a three-second delay before
            // the reward panel is destroyed.
            var seq1 = DOTween.Sequence();
            seq1.Append(endlessAwardRTF.DOScale(0.8f, 3)).OnComplete(
                () =>
                {
                    GameObject.Destroy(endlessAwardRTF.gameObject);
                }
                );
        }

        RectTransform nextLevelRTF = InitUI("battleui/endlessui/nextLevelBegin");
        nextLevelRTF.transform.SetAsLastSibling();

        Transform pointTrans = nextLevelRTF.transform.Find("nextLevelBg");
        // The effect is a child of the banner, so destroying the banner removes it too.
        GameObject  effect2 = Instantiate(Resources.Load("effect/ef_boss_dijibo")) as GameObject;
        effect2.transform.SetParent(pointTrans, false);
        effect2.transform.localPosition = Vector3.zero;
        effect2.transform.localRotation = Quaternion.identity;

        nextLevelRTF.anchoredPosition3D = new Vector3(0, 100, 0);
        Text nextLevelText = nextLevelRTF.Find("nextLevelT").GetComponent<Text>();
        nextLevelText.text = ((int)GlobalLevelData.Instance.GetScrollLevelCount() + 1).ToString();

        var textSeq = DOTween.Sequence();
        textSeq.Append(nextLevelText.DOText(nextLevelText.text, 0)).Append(nextLevelText.DOText(nextLevelText.text, 2.9f));

        // Alpha is set to 1 at once and then held for three seconds. On completion START_BORN is
        // sent and the banner is destroyed, so enemy spawning waits for the banner.
        var seq = DOTween.Sequence();
        seq.Append(nextLevelText.DOFade(1, 0)).Append(nextLevelText.DOFade(1, 3));

        seq.OnComplete(
            () => {
                vp_GlobalEvent.Send(EventName.START_BORN);
                GameObject.Destroy(nextLevelRTF.gameObject);
            }
            );

        // m_waveDesT exists only in endless and Golden1 modes, so the check skips the label update
        // in other modes.
        if (m_waveDesT)
        {
            m_waveDesT.text = nextLevelText.text;
        }
    }

    //文本位置调整
    private void ModifyDropUI()
    {
        // Endless mode moves the drop label up. Gold and asynchronous PvP modes hide it. Other
        // modes leave it untouched.
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            Transform dropRoot = m_joyRoot.Find("DropBg");
            RectTransform drapra = (RectTransform)dropRoot;
            drapra.anchoredPosition = new Vector2(0, -26);
        }
        else if (GlobalLevelData.Instance.IsGolden()
            || GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            Transform dropRoot = m_joyRoot.Find("DropBg");
            dropRoot.gameObject.SetActive(false);
        }
    }

    //显示掉落物描述
    private void ShowDropDes(DropItem d)
    {
        // Handler for DROPITEM in adventure mode. Ids below 8001, including -1, are ignored. Only
        // items whose items_type is 2 get a floating label.
        if (d.itemId == -1 || d.itemId < 8001)
            return;

        int tp = items.Instance().getIntById(d.itemId.ToString(), "items_type");
        string name = items.Instance().getById(d.itemId.ToString(), "items_name");
        if (tp != 2) return;
        // The ENEMY_SCORE prefab is reused as a floating text. It is parented to the HUD and then
        // placed by anchored position.
        GameObject scoreDog = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_SCORE, Vector3.zero, Quaternion.identity);
        scoreDog.transform.SetParent(m_joyRoot);
        scoreDog.transform.localScale = Vector3.one;

        RectTransform scoreRTF = (RectTransform)scoreDog.transform;
        scoreRTF.anchoredPosition = (Vector2)new Vector3(0, -100);
        Text score = scoreDog.transform.Find("Score").GetComponent<Text>();
        // Format: localized prefix 705, then the item name, "*" and the truncated count. A count
        // of 3.0 for a given name prints "name*3" after the prefix.
        score.text = string.Format(ChooseTextHandle.getFontContent(705) + "{0}*{1}", name, (int)d.itemCount);
        score.color = Color.yellow;
        // The label rises from y -100 to y -50 over one second, stays opaque for one second, then
        // fades out over one second. The three-second timer then destroys it.
        scoreRTF.DOAnchorPos(new Vector2(0, -50), 1);
        var seq = DOTween.Sequence();
        seq.Append(score.DOFade(1, 1)).Append(score.DOFade(0, 1));

        TimerUtil.In(3, Disapear, scoreDog);
    }

    //显示杀敌分数
    private void ShowScore(EnemyModel m_model, int head, int score)
    {
        // Handler for SCORE_SHOW in endless mode. The prefix text depends on the kill: boss first,
        // then head == 1, then any other kill. The score follows as "+n".
        GameObject scoreDog = ResoucesLoading.Instance.Instantiate(ResoucesLoading.ENEMY_SCORE, Vector3.zero, Quaternion.identity);
        scoreDog.transform.SetParent(m_joyRoot);
        scoreDog.transform.localScale = Vector3.one;

        RectTransform scoreRTF = (RectTransform)scoreDog.transform;
        scoreRTF.anchoredPosition3D = new Vector3(0, 200, 0);
        Text scoret = scoreDog.transform.Find("Score").GetComponent<Text>();
        if (m_model.IsBoss())
        {
            scoret.text = string.Format(ChooseTextHandle.getFontContent(706) + "+{0}", score);
        }
        else if (head == 1)
        {
            scoret.text = string.Format(ChooseTextHandle.getFontContent(707) + "+{0}", score);
        }
        else
        {
            scoret.text = string.Format(ChooseTextHandle.getFontContent(708) + "+{0}", score);
        }
        scoret.color = new Color(1, 0, 0, 1);
        // The HUD total is EndlessCalculation's TotalScore plus this kill's score. For example,
        // 120 plus 30 shows "150".
        m_scoreT.text = ((int)EndlessCalculation.Instance.TotalScore + score).ToString();

        // The label rises from y 200 to y 230 over two seconds while it holds and then fades.
        // TimerUtil destroys it after three seconds.
        scoreRTF.DOAnchorPos(new Vector2(0, 230), 2);
        var seq = DOTween.Sequence();
        seq.Append(scoret.DOFade(1, 1)).Append(scoret.DOFade(0, 1));
        TimerUtil.In(3, Disapear, scoreDog);
    }

    /// <summary>
    /// TimerUtil callback. The object passed to it must be a GameObject, or the cast throws.
    /// </summary>
    private void Disapear(object o)
    {
        GameObject sc = (GameObject)o;
        GameObject.Destroy(sc);
    }

    public void SweaponWeapon(int _type)
    {
    }
    /// <summary>
    /// Selects the common bullet. GameOver also resets to this bullet.
    /// </summary>
    public void CommonBulletClick()             //选择武器，普通子弹
    {
        m_AddBulletButton.SelectBullet(true);
    }
    /// <summary>
    /// Selects the special bullet.
    /// </summary>
    public void SpecialBulletClick()            //选择武器，特殊子弹
    {
        m_AddBulletButton.SelectBullet(false);
    }
    public void GameOver()
    {
        CommonBulletClick();
    }
    /// <summary>
    /// Clears the weapon progress image and sets the current bullet's count to 0.
    /// </summary>
    public void ChangeWeapon()
    {
        m_changeWeapon.SetImageProgress(0);
        m_changeWeapon.SetBulletNum((int)m_AddBulletButton.getCurrentBullet(), 0);
    }

    // The pause button: the pause pop-up (DroneBoard), one at a time.
    public void PauseClick()
    {
        // The static flag blocks a second pop-up. The pop-up can open again only once
        // m_showDroneBoard is false.
        if (!GlobalData.m_showDroneBoard)
        {
            GlobalData.m_showDroneBoard = true;
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_DroneBoard);
        }
    }

    /// <summary>
    /// Passes the current bullet index to ChangeWeapon.Fire. Nothing fires if no
    /// AddBulletButtonPress child was found.
    /// </summary>
    public void Fire()                              //鼠标检测
    {
        if (m_AddBulletButton)
        {
            m_changeWeapon.Fire((int)m_AddBulletButton.getCurrentBullet());
        }
    }
    void FixedUpdate()
    {
        if (m_AddBulletButton.m_isAddBullet)
        {
            addBulletProgressAction();
        }
    }
    private void addBulletProgressAction()
    {

    }
    /// <summary>
    /// Requires the joystick found in Awake through "joyStickControl".
    /// </summary>
    public GameObject GetJoystick()
    {
        return m_Joystick.gameObject;
    }
    public Camera GetJoystickCamera()
    {
        return m_UICamera;
    }
    /// <summary>
    /// The gold panel exists only in gold, asynchronous PvP and adventure modes. Elsewhere this
    /// returns Vector3.zero.
    /// </summary>
    public Vector3 GetGoldPosition()
    {
        if (m_GoldUITop != null)
        { 
            return m_GoldUITop.GetGoldposition();
        }
        return Vector3.zero;
    }

    /// <summary>
    /// The collect panel exists only when CreateCollectUI built it. Otherwise this returns
    /// Vector3.zero.
    /// </summary>
    public Vector3 GetCollectPanelPosition()
    {
        if (m_CollectPanel != null)
        {
            return m_CollectPanel.GetItemposition();
        }
        return Vector3.zero;
    }

    /// <summary>
    /// Toggles the joystick scene UI and the main camera's FPSCameraController together.
    /// </summary>
    public void ShowBattleUI(bool _value)
    {
        m_sceneui.SetActive(_value);
        m_camCtl.enabled = _value;
    }
    public void SetTouchEnable(bool _value)
    {
        m_Joystick.SetTouchEnable(_value);
    }
    public void SetJoyActive(bool _value)
    {
        if (m_Joystick != null)
        {
            m_Joystick.gameObject.SetActive(_value);
        }
    }
    /// <summary>
    /// Running total of gold picked up in this battle. For example, +5 then +10 gives 15 until
    /// ResetGoldNum sets it to 0.
    /// </summary>
    public void GoldChange(int _value)
    {
        m_GameGold += _value;
    }
    public void ResetGoldNum()
    {
        m_GameGold = 0;
    }
    public int GetGoldNum()
    {
        return m_GameGold;
    }

    private void ShowDebugUI()
    {
        // Built only when FunctionSwitch.m_isDebug is set. In asynchronous PvP, a second panel
        // lists the attacker's and defender's data from PVPData.
        if (FunctionSwitch.m_isDebug)
        {
            RectTransform debugRTF = InitUI("battleui/DebugPanel");
            debugRTF.anchoredPosition = new Vector2(-425f, 230);
            debugRTF.localScale = Vector3.one;
            debugRTF.SetAsLastSibling();

            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
            {
                GameObject tempGo = Instantiate(Resources.Load("battleui/DebugPvpPanel"), Vector3.zero, Quaternion.identity) as GameObject;
                tempGo.transform.SetParent(m_joyRoot);
                tempGo.transform.localPosition = Vector3.zero;
                tempGo.transform.localScale = Vector3.one;

                SetPvpDebugData(tempGo, "Attack", PVPData.Instance.PvpAttackInfo);
                SetPvpDebugData(tempGo, "Defend", PVPData.Instance.PvpDefenderInfo);
            }
        }
    }

    /// <summary>
    /// Each field is a Text found by a path of side name, group and field. For example,
    /// "Attack/rank/Rank" shows the attacker's rank.
    /// </summary>
    private void SetPvpDebugData(GameObject debug, string sideName, pvp.UserInfo userInfo)
    {
        debug.transform.FindChild(sideName + "/name/Name").GetComponent<Text>().text = userInfo.name;
        debug.transform.FindChild(sideName + "/honor/Honor").GetComponent<Text>().text = userInfo.honor.ToString();
        debug.transform.FindChild(sideName + "/score/Score").GetComponent<Text>().text = userInfo.score.ToString();
        debug.transform.FindChild(sideName + "/attack/Attack").GetComponent<Text>().text = userInfo.attack.ToString();
        debug.transform.FindChild(sideName + "/defend/Defend").GetComponent<Text>().text = userInfo.defend.ToString();
        debug.transform.FindChild(sideName + "/power/Power").GetComponent<Text>().text = userInfo.power.ToString();
        debug.transform.FindChild(sideName + "/rank/Rank").GetComponent<Text>().text = userInfo.rank.ToString();
    }

    // The HP bar: the player's HP over its maximum.
    private void ShowHp(float _value)
    {
        // Both numbers come from PlayerData, fetched through the GETPLAYERDATA return event. HP is
        // truncated before use: 75.6 of 200 shows "75/200" and fills the bar to 0.375.
        PlayerData player = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA);
        Transform hp = m_joyRoot.Find("HP");
        hp.Find("HPText").GetComponent<Text>().text = (int)player.Hero_CurHP + "/" + (int)player.HeroData1.hero_total_HP;
        hp.Find("HPBar").GetComponent<Image>().fillAmount = (float)(int)player.Hero_CurHP / player.HeroData1.hero_total_HP;
    }

    /// <summary>
    /// The Tips panel is created once on first use, and later calls reuse the cached ShowTips
    /// component.
    /// </summary>
    public void ShowTips(string _pic, string _text)
    {
        if (m_showTips == null)
        {
            GameObject tipsPanel = Resources.Load("battleui/Tips") as GameObject;
            tipsPanel = Instantiate(tipsPanel) as GameObject;
            tipsPanel.transform.SetParent(m_joyRoot);
            tipsPanel.transform.localScale = Vector3.one;
            tipsPanel.transform.localPosition = Vector3.zero;

            if (tipsPanel == null)
                return;

            m_showTips = tipsPanel.GetComponent<ShowTips>();
        }
        m_showTips.showTips(_pic, _text);
    }
    /// <summary>
    /// Shares the panel and cache with ShowTips, and shows the tip through the same showTips call.
    /// </summary>
    public void ShowTips3D(string _pic, string _text, Vector3 _pos)
    {
        if (m_showTips == null)
        {
            GameObject tipsPanel = Resources.Load("battleui/Tips") as GameObject;
            tipsPanel = Instantiate(tipsPanel) as GameObject;
            tipsPanel.transform.SetParent(m_joyRoot);
            tipsPanel.transform.localScale = Vector3.one;
            tipsPanel.transform.localPosition = Vector3.zero;

            if (tipsPanel == null)
                return;

            m_showTips = tipsPanel.GetComponent<ShowTips>();
        }
        m_showTips.showTips(_pic, _text);
    }

    public void CreateWarnningGround()
    {
        // Spawns the skill warning prefab at the world origin through ResoucesLoading.
        GameObject point = ResoucesLoading.Instance.Instantiate(ResoucesLoading.SKILL_WARNNING, Vector3.zero, Quaternion.identity);
    }
    public void CreateCollectUI()
    {
        // Built only when the collection activity is open and level 10 in ModeGroup[1] is
        // unlocked. Only adventure mode calls this method from Awake.
        if (GlobalData.m_collectionActivityIsOpen && SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
        {
            GameObject tipsPanel = Resources.Load("battleui/CollectPanel") as GameObject;
            tipsPanel = Instantiate(tipsPanel) as GameObject;
            tipsPanel.transform.SetParent(m_joyRoot);
            tipsPanel.transform.localScale = Vector3.one;
            tipsPanel.transform.localPosition = new Vector3(-378, 58, 0);

            m_CollectPanel = tipsPanel.GetComponent<UIBattleCollect>();
        }
    }

    private void CreateDroneSkill()
    {
        // Handler for CREATE_DRONE_SKILL. Each event adds a new drone skill panel above its
        // siblings.
        RectTransform droneSkillRTF = InitUI("battleui/DroneSkill");
        droneSkillRTF.anchoredPosition3D = new Vector3(208, 59f, -1);
        droneSkillRTF.SetAsLastSibling();
        droneSkillRTF.name = "DroneSkill";
    }
    private void ShowDroneSkillText(bool _show, string _content)
    {
        // The drone skill debug text is shown or hidden only when the debug switch is on.
        if (FunctionSwitch.m_isDebug)
        {
            m_droneSkillText.gameObject.SetActive(_show);
            m_droneSkillText.text = _content;
        }
    }

    /// <summary>
    /// The cat-dog score panel is placed at y -76 under the HUD root. It is built only for Golden5
    /// while the cat-dog flag is open.
    /// </summary>
    private void CreateCatDogScorePanel()
    {
        GameObject panel = Resources.Load("battleui/CatDogScorePanel") as GameObject;
        panel = Instantiate(panel) as GameObject;
        panel.transform.SetParent(m_joyRoot);
        panel.transform.localScale = Vector3.one;
        (panel.transform as RectTransform).anchoredPosition3D = new Vector3(0f, -76f, 0f);
    }

    private void CreatCatDogScoreText(int _num)
    {
        // Handler for CREATE_CATDOG_SCORE. Each event spawns a label with localized prefix 709
        // followed by the number.
        RectTransform catDogScoreText = InitUI("battleui/CatDogScoreText");
        catDogScoreText.anchoredPosition3D = new Vector3(0, 30, 0);
        catDogScoreText.SetAsLastSibling();
        catDogScoreText.name = "catDogScoreText";
        catDogScoreText.GetComponent<Text>().text = ChooseTextHandle.getFontContent(709) + _num;
        // The label fades out and rises to y 200 over 2.5 seconds. It is destroyed half a second
        // after the move ends, about three seconds after it spawns.
        catDogScoreText.GetComponent<Text>().DOFade(0, 2.5F);
        catDogScoreText.DOAnchorPos(new Vector2(0, 200), 2.5F).OnComplete(delegate ()
        {
            TimerUtil.In(0.5F, () => {
                DestroyImmediate(catDogScoreText.gameObject);
            });

        });
    }

    private static BattleUIManager m_instance;
    /// <summary>
    /// The HUD root, which is this object's transform. All InitUI clones and floating texts are
    /// parented here.
    /// </summary>
    private Transform m_joyRoot;

    private AddBulletButtonPress m_AddBulletButton;
    private ChangeWeapon m_changeWeapon;
    private AddBulletButtonPress m_addBulletScript;
    private GoldUITopManager m_GoldUITop;
    private UIBattleCollect m_CollectPanel;

    // battle ui
    private ShowTips m_showTips;                   // 玩家死亡时的提示界面
    private GameObject m_EventMask;
    private int BulletState;                        // 记录子弹状态
    /// <summary>
    /// The current owner of the event mask. E_commom means no owner, so any type may change the
    /// mask.
    /// </summary>
    HideMaskType m_hideMaskType = HideMaskType.E_commom;

    /// <summary>
    /// Set only in endless mode, the only mode that registers ShowScore.
    /// </summary>
    private Text m_scoreT = null;
    private Text m_highestScoreT;
    /// <summary>
    /// Set only in endless and Golden1 modes. In other modes it stays null.
    /// </summary>
    private Text m_waveDesT = null;
    private GameObject m_sceneui;
    private Joystick m_Joystick;
    private FPSCameraController m_camCtl;
    private Camera m_UICamera;
    /// <summary>
    /// Changed only through GoldChange and ResetGoldNum, and read through GetGoldNum.
    /// </summary>
    private int m_GameGold = 0; //模式中的金币数量
    private BossUIMgr m_uiBossMgr = null;
    private Text m_droneSkillText;
}
