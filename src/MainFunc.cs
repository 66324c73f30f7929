/*
 * Switches the main scene between full-screen menu canvases and keeps track of which one is
 * showing. The static fields hold one reference per canvas plus m_currentMenu, and every MainFunc
 * instance shares them; the first Start fills them with scene lookups. The static goto methods
 * hide the current canvas through menuInit, get the target canvas from MainSceneControl and show
 * it at once. A button press in OnPointerUp picks its target from the GameObject's name; when an
 * AnimationPosition exists, the swap waits for that animation and happens in OnUIAnimationFinish.
 * The base and honor-shop entries first run a chain of HTTP callbacks and fall back to the main
 * menu with a popup on failure.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using System;
using Network;
using ProtoBuf;

public class MainFunc : MonoBehaviour, IPointerDownHandler,IPointerUpHandler
{
    /// <summary>
    /// The canvas now shown. back, menuInit and UIShowProccess compare it by reference with the
    /// per-canvas fields below to decide what to hide or which background event to send. Start
    /// treats an unset value as the cue to initialize.
    /// </summary>
    public static GameObject m_currentMenu;
    public static GameObject m_weponMenu;
    public static GameObject m_shopMenu;
    public static GameObject m_levelMenu;
    public static GameObject m_mainMenu;
    public static GameObject m_equipMenu;
    public static GameObject m_itemMenu;
    public static GameObject m_missionMenu;
    public static GameObject m_selectModeMenu;
    public static GameObject m_roleCanvas;
    public static GameObject m_rankCanvas;
    public static GameObject m_activityMenu;
	public static GameObject TurnCanvas;
	public static GameObject GoldenCanvas;
    public static GameObject m_PVPCanvas;
    public static GameObject m_baseMenu;
    public static GameObject HonorShop;

    /// <summary>
    /// Cached in Start; OnPointerUp branches on this name to pick the target canvas.
    /// </summary>
    private string m_objName;
    public static GameObject m_effectMainButton;
    public static GameObject m_imageSelect;
    public static GameObject m_gunUi;
    static GameObject m_playerUi;

    public static GameObject m_droneCanvas;
    public static GameObject m_turnActCanvas;

    /// <summary>
    /// Static and assigned in every instance's Awake, so the last Awake to run decides which
    /// AnimationPosition all instances use.
    /// </summary>
    static AnimationPosition m_animPos;
    /// <summary>
    /// Per instance: the canvas to hide once the transition finishes. OnExitMain and OnPointerUp
    /// set it before m_currentMenu changes, and OnUIAnimationFinish reads it.
    /// </summary>
    GameObject m_lastMenu;

    void Awake()
    {
        // Awake runs before any Start, so m_animPos is already set when Start reaches
        // initEnterLevel, which can use it on the isKingRun path.
        m_animPos = transform.GetComponentInParent<AnimationPosition>();
    }
    // Use this for initialization
    void Start()
    {
        m_objName = gameObject.name;

        // Only runs while no current menu is known. Unity's overloaded bool test also treats a
        // destroyed canvas as missing, so after a scene reload the lookups run again.
        if (!m_currentMenu)
        {
            // GameObject.Find returns only active objects, so these objects must be active when
            // this Start runs.
            m_imageSelect = GameObject.Find("btn_select");
            m_mainMenu = GameObject.Find("MainCanvas");
            m_currentMenu = m_mainMenu;

            m_gunUi = GameObject.Find("GunCamera");
            // The gun camera stays hidden until a weapon canvas is shown (gotoWeapon or
            // UIShowProccess).
            if (m_gunUi != null)
                m_gunUi.SetActive(false);

            m_effectMainButton = GameObject.Find("uief_tubiaodianji");
            m_effectMainButton.SetActive(false);
            m_playerUi = GameObject.Find("PlayerCamera");

            // After a battle, the canvas for the mode just played is restored instead of the main
            // menu. Only a first entry without a battle starts the guide.
            if (GlobalData.m_isExitFormBattle)
            {
                initEnterLevel();
            }
            else if (MainUiControl.m_isFirst)
            {
                // The flag is cleared before the guide event is sent, so the main-UI guide entry
                // fires once; back does the same.
                MainUiControl.m_isFirst = false;
                GuideSystem.ShieldTouch();
                vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "EnterUI", "mainUI");
            }
        }
    }

    void OnEnable()
    {
        if (m_imageSelect != null)
            m_imageSelect.SetActive(false);

        if (m_effectMainButton != null)
            m_effectMainButton.SetActive(false);

        // Paired with the Unregister in OnDisable, so a disabled instance does not react to
        // MAINUI_ANIM.
        vp_GlobalEvent<EN_MODETYPE>.Register(EventName.MAINUI_ANIM, OnExitMain);
    }

    void OnDisable()
    {
        vp_GlobalEvent<EN_MODETYPE>.Unregister(EventName.MAINUI_ANIM, OnExitMain);
    }

    /// <summary>
    /// Called with the chosen mode. Builds that mode's canvas and leaves it inactive. Main is
    /// marked as the canvas to hide, and the animation callback swaps them. A mode value not listed
    /// here leaves m_currentMenu unchanged; if that is still main, nothing animates.
    /// </summary>
    void OnExitMain(EN_MODETYPE type)
    {
        m_lastMenu = m_mainMenu;
        switch(type)
        {
            case EN_MODETYPE.E_Adventure:
                m_levelMenu = MainSceneControl.Instance.InstantiateLevel();
                m_currentMenu = m_levelMenu;
                break;
            
            case EN_MODETYPE.E_Infinite:
                m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
                m_currentMenu = m_rankCanvas;
                break;
            
            case EN_MODETYPE.E_PvpAsyn:
                m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
                m_currentMenu = m_PVPCanvas;
                break;
            
            case EN_MODETYPE.E_Golden1:
                GoldenCanvas = MainSceneControl.Instance.InstantiateGolden();
                // Turning the object off and on forces OnDisable/OnEnable on its components, even
                // if InstantiateGolden returned an object that was already active.
                GoldenCanvas.SetActive(false);
                GoldenCanvas.SetActive(true);
                m_currentMenu = GoldenCanvas;
                break;
        }

        // Skips the transition when the mode produced no new canvas, or when no AnimationPosition
        // was found.
        if (m_animPos != null
            && m_lastMenu != m_currentMenu)
        {
            m_animPos.Play(OnUIAnimationFinish);
        }
    }

    /// <summary>
    /// Runs only from Start after a battle. It restores the canvas that matches GlobalLevelData's
    /// CurModeType and activates it at once, with no animation. The branches are tested in order,
    /// and the golden check excludes E_Golden5, which ends on the main menu instead.
    /// </summary>
    void initEnterLevel()
    {
        if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Adventure)
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
                // The player camera is hidden here only in the adventure branch; the other
                // branches leave it as it is.
                m_playerUi.SetActive(false);
            }

            m_levelMenu = MainSceneControl.Instance.InstantiateLevel();
            m_currentMenu = m_levelMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);

            // For level numbers up to 5 (0 and negatives included), a PlayerPrefs counter per
            // level is checked. Example: n = 3 with "event_level_record3" holding 4 is set to 5
            // and reported with 10. A later return finds 5 and reports nothing.
            int n = (int)GlobalLevelData.Instance.levelNum;
            if (n <= 5)
            {
                int record = PlayerPrefs.GetInt("event_level_record" + n, 0);
                if (record == 4)
                {
                    PlayerPrefs.SetInt("event_level_record" + n, 5);
                    DataReportManager.instance.levelRecord(GlobalLevelData.Instance.GetCurrentSelectLevelName(), 10);
                }
            }
            DataReportManager.instance.DotPointRecord(4);

            // Cleared before opening, so the sign-in center opens once per flag. MainUiControl is
            // looked up on the same object as m_animPos.
            if (GlobalData.isKingRun)
            {
                GlobalData.isKingRun = false;
                m_animPos.GetComponent<MainUiControl>().OpenNewSignInCenter();
            }
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Infinite)
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }

            m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
            m_currentMenu = m_rankCanvas;
            m_rankCanvas.SetActive(true);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
        {
            // An exit source of 1 reopens the PVP canvas and calls GotoPVPMode. Any other value
            // goes to the base through the asynchronous ClickBaseButton chain; until it completes,
            // m_currentMenu holds whatever m_baseMenu was (possibly unset).
            if (GlobalData.m_ExitToFrom == 1)
            {
                if (m_currentMenu)
                {
                    m_currentMenu.SetActive(false);
                }

                m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
                PVP_UI tempPvpUI = m_PVPCanvas.GetComponent<PVP_UI>();
                m_currentMenu = m_PVPCanvas;
                m_PVPCanvas.SetActive(true);
                tempPvpUI.GotoPVPMode();
            }else{
                if (m_currentMenu)
                {
                    m_currentMenu.SetActive(false);
                }
                m_currentMenu = m_baseMenu;
                ClickBaseButton();
                vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
            }
        }
        else if (GlobalLevelData.Instance.IsGolden() && GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Golden5)
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            // The golden canvas is reused if one already exists, unlike the other branches, which
            // instantiate each time.
            if (GoldenCanvas == null)
                GoldenCanvas = MainSceneControl.Instance.InstantiateGolden();
            m_currentMenu = GoldenCanvas;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_Golden5)
        {
            if (m_currentMenu)
            {
                m_currentMenu.SetActive(false);
            }
            m_mainMenu.SetActive(true);
            m_currentMenu = m_mainMenu;
        }

        // E_Golden5 landed on the main menu, so only the other modes switch the button to its back
        // state (0). back sends 1.
        if (GlobalLevelData.Instance.CurModeType != EN_MODETYPE.E_Golden5)
        {
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
        }
        // Cleared so a later Start does not restore a battle menu again.
        GlobalData.m_isExitFormBattle = false;
    }



	/// <summary>
	/// All static goto methods follow the same order: menuInit hides the current canvas,
	/// MainSceneControl supplies the target, it becomes current and is activated at once without
	/// animation. menuInit uses m_playerUi and m_gunUi whenever a current menu exists, so Start
	/// must already have run.
	/// </summary>
	public static void GotoTurn()
	{
		menuInit ();

		TurnCanvas = MainSceneControl.Instance.InstantiateTurn();
		// The scale is reset to one after instantiation; GotoTurnAct and GotoDrone do the same.
		TurnCanvas.transform.localScale = Vector3.one;

        m_currentMenu = TurnCanvas;
		m_currentMenu.SetActive (true);

        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }
	public static void GotoTurnAct()
	{
		menuInit ();

		m_turnActCanvas = MainSceneControl.Instance.InstantiateTurnAct();
		m_turnActCanvas.transform.localScale = Vector3.one;

		m_currentMenu = m_turnActCanvas;
		m_currentMenu.SetActive (true);

		vp_GlobalEvent.Send (EventName.HIDEBACKGROUND_3D);
	}

    /// <summary>
    /// When gotoPVE is true, GotoPVPMode is called on the canvas's PVP_UI only if that component
    /// exists.
    /// </summary>
    public static void GotoPVP(bool gotoPVE = false)
    {
        menuInit();
        m_PVPCanvas = MainSceneControl.Instance.InstantiatePVP();
        m_currentMenu = m_PVPCanvas;
        m_currentMenu.SetActive(true);
        if (gotoPVE)
        {
            PVP_UI tempPvpUI = m_currentMenu.GetComponent<PVP_UI>();
            if (tempPvpUI != null)
            {
                tempPvpUI.GotoPVPMode();
            }
        }
    }

    public static void gotoRank()
    {
        menuInit();
        m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
        m_currentMenu = m_rankCanvas;
        m_currentMenu.SetActive(true);
    }

    public static void gotoRankPowerStage()
    {
        menuInit();
        m_rankCanvas = MainSceneControl.Instance.InstantiateRank();
        m_currentMenu = m_rankCanvas;
        m_currentMenu.SetActive(true);
        // Sent after the rank canvas is active, so this event follows the same opening as
        // gotoRank.
        vp_GlobalEvent.Send(EventName.RANKUI_POWERSTAGE);
    }

    /// <summary>
    /// Opens the money store (GotoNewShop(1)), then sends the good type as an int with SCOLLCLICK.
    /// A push point tagged with ModeGroup[1]'s unlock level as text is also sent.
    /// </summary>
    public static void gotoShop(GameDefine.EN_GoodType shopType)
    {
        GotoNewShop(1);
        vp_GlobalEvent<int>.Send(EventName.SCOLLCLICK, ((int)shopType));

        PushManager.Instance.PushPoint("shopPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    public static void GotoShopGood(GameDefine.EN_GoodType shopType, BuyManager.EN_KindType kind)
    {
        GotoNewShop(1);
        // Same as gotoShop, but LOCATIONGOODS carries both the good type and the kind.
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Send(EventName.LOCATIONGOODS, ((int)shopType), kind);

        PushManager.Instance.PushPoint("shopPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }
    /// <summary>
    /// A type of 1 shows the money store; any other value shows the honor store.
    /// </summary>
    public static void GotoNewShop(int type)
    {
        menuInit();
        m_shopMenu = MainSceneControl.Instance.InstantiateShop();
        m_currentMenu = m_shopMenu;
        m_currentMenu.SetActive(true);
        UIShop shop = null;
        shop = m_currentMenu.GetComponent<UIShop>();
        if (type == 1)
        {
            shop.ShowMoneyStore();
        }
        else
        {
            shop.ShowHonorStore();
        }
    }

    /// <summary>
    /// Shows the weapon canvas and gun camera but sets no weapon data on WeaponCanvasUI, unlike the
    /// single-argument overload.
    /// </summary>
    public static void gotoWeapon(int typeId, int index)
    {
        menuInit();
        m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
        m_currentMenu = m_weponMenu;
        m_gunUi.SetActive(true);
        m_currentMenu.SetActive(true);

        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }
    public static void gotoWeapon(int weaponID)
    {
        menuInit();
        m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
        m_currentMenu = m_weponMenu;
        m_gunUi.SetActive(true);
        m_currentMenu.SetActive(true);

        GunData data = GunDataManager.Instance.GetGunDataByWeaponID(weaponID);
        // When no GunData exists for the ID, the UI is built from the weapon ID and the config's
        // "highest_star" value; otherwise from the GunData itself.
        if (data == null)
        {
            WeaponCanvasUI weaponUi = m_weponMenu.GetComponent<WeaponCanvasUI>();
            int star = wpnConfig.Instance().getIntById(weaponID.ToString(), "highest_star");
            weaponUi.SetUiData(weaponID, star);
        }
        else
        {
            WeaponCanvasUI weaponUi = m_weponMenu.GetComponent<WeaponCanvasUI>();
            weaponUi.SetUiData(data);
        }
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    public static void gotoMission()
    {
    }

    public static void gotoEquip()
    {
        menuInit();
        m_equipMenu = MainSceneControl.Instance.InstantiateEquip();
        m_currentMenu = m_equipMenu;
        m_currentMenu.SetActive(true);
        // Sends GOTOEQUIPUIMODEL instead of HIDEBACKGROUND_3D, so the 3D background stays as it
        // is.
        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
    }

    public static void gotoLevel(int levelId)
    {
        menuInit();
        m_levelMenu = MainSceneControl.Instance.InstantiateLevel();
        m_currentMenu = m_levelMenu;
        m_currentMenu.SetActive(true);
        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);

        // The mode is set to adventure before the level is chosen.
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_Adventure);

        // The level is chosen 0.01 s later, not during this call. The lambda reads the static
        // m_levelMenu when it runs, so another gotoLevel in between would target the newer canvas.
        TimerUtil.In(0.01f, () =>
        {
            LevelManager lem = m_levelMenu.GetComponent<LevelManager>();
            lem.gotoLevel(levelId);
        });
    }

    //转盘抽奖界面
    public static void GotoDrone()
    {
        menuInit();

        m_droneCanvas = MainSceneControl.Instance.InstantiateDrone();
        m_droneCanvas.transform.localScale = Vector3.one;

        m_currentMenu = m_droneCanvas;
        m_currentMenu.SetActive(true);

        vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
    }

    /// <summary>
    /// Hides the current canvas and both cameras only when a current menu exists.
    /// CHANGEBUTTONTOBACK 0 is sent in every case.
    /// </summary>
    static void menuInit()
    {
        if (m_currentMenu)
        {
            m_currentMenu.SetActive(false);
            m_playerUi.SetActive(false);
            m_gunUi.SetActive(false);
        }

        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        AudioMusicManager.PlayEffectByID("UI_button", audio);

        if (m_effectMainButton != null)
        {
            m_effectMainButton.SetActive(true);
            // The effect is placed 35 units above the button, using the button's localPosition.
            // This lines up only if both objects share a parent space.
            m_effectMainButton.transform.localPosition = gameObject.transform.localPosition + new Vector3(0, 35, 0);
            m_effectMainButton.GetComponent<ParticleSystem>().Play();
        }
    }

    /// <summary>
    /// Handles a menu button press in three steps. The selection marker is moved to the button. The
    /// previous canvas is remembered, and m_currentMenu is set from the button name; most branches
    /// instantiate a canvas but leave it inactive. Then the transition runs: the base has its own
    /// gated path, other canvases animate, and without an AnimationPosition they swap at once.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (m_imageSelect != null)
        {
            m_imageSelect.SetActive(true);
            m_imageSelect.transform.localPosition = gameObject.transform.localPosition;
        }

        if (m_currentMenu)
        {
            m_lastMenu = m_currentMenu;
            // The player camera is hidden whenever a canvas replaces another; only the Imagefuc1
            // branch turns it back on.
            m_playerUi.SetActive(false);
        }

        if (m_objName.Equals("Imagefuc1"))
        {
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "ClickButton", "Imagefuc1");
            GuideSystem.ShieldTouch();
            vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
            // The equip branch does not instantiate; it reuses m_equipMenu as it stands.
            m_currentMenu = m_equipMenu;
            m_playerUi.SetActive(true);
        }
        else if (m_objName.Equals("Imagefuc2"))
        {
            GuideSystem.ShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "ClickButton", "Imagefuc2");

            m_weponMenu = MainSceneControl.Instance.InstantiateWeapon();
            m_currentMenu = m_weponMenu;
            WeaponCanvasUI wpnUI = m_weponMenu.GetComponent<WeaponCanvasUI>();
            if (wpnUI != null
                && GuideSystem.Instance().getSpecialType() == 20)
            {
                wpnUI.ShowGun(1, 1101);
            }
            vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
        }
        else if (m_objName.Equals("Imagefuc3"))
        {
            m_itemMenu = MainSceneControl.Instance.InstantiateItem();
            m_currentMenu = m_itemMenu;
        }
        else if (m_objName.Equals("Imagefuc4"))
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 54);
            m_missionMenu = MainSceneControl.Instance.InstantiateMission();
            m_currentMenu = m_missionMenu;
        }
        else if (m_objName.Equals("Imagefuc5"))
        {
            // Only marks the base as the target; the actual entry goes through ClickBaseButton in
            // the transition block below.
            m_currentMenu = m_baseMenu;

        }
        else if (m_objName.Equals("Imagefuc6"))
        {
            vp_GlobalEvent<int>.Send("GUIDE_FINISH", 30);
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "ClickButton", "Imagefuc6");
            GuideSystem.ShieldTouch();
            m_shopMenu = MainSceneControl.Instance.InstantiateShop();
            m_currentMenu = m_shopMenu;
            PushManager.Instance.PushPoint("shopPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());

        }
         else if (m_objName.Equals("Imagefuc7"))
         {
             // In the Windows or OSX editor and in debug builds, the honor shop skips the level-25
             // unlock check. Otherwise a locked check shows text 561. m_currentMenu is not changed
             // here, so no animation runs below; the shop appears only when OnGotoHonorShop plays
             // it.
             if (Application.platform == RuntimePlatform.WindowsEditor
                 || Application.platform == RuntimePlatform.OSXEditor
                 || Debug.isDebugBuild)
             {
                 ClickHonorShopButton();
             }
             else if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
             {
                 ClickHonorShopButton();
             }
             else
             {
                 PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(561),false,0,null,null,null);
             }
         }
        if (m_animPos != null)
        {
            if (m_lastMenu != m_currentMenu)
            {
                // The base is not animated here: ClickBaseButton starts the request chain, and
                // RefreshFinance's callback plays the animation once data has arrived.
                if (m_currentMenu == m_baseMenu)
                {
                    // The unlock gate is skipped only in the Windows editor; other editors and
                    // debug builds are gated here, unlike the honor shop.
                    if (Application.platform != RuntimePlatform.WindowsEditor)
                    {
                        if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(25))
                        {
                            ClickBaseButton();
                        }
                        else
                        {
                            // When locked, the target is reset to main, text 562 is shown, and the
                            // early return skips CHANGEBUTTONTOBACK 0.
                            m_currentMenu = m_mainMenu;
                            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(562), false, 0, null, null, null);
                            return;
                        }
                    }
                    else
                    {
                        ClickBaseButton();
                    }
                }
                else
                {
                    // The canvas swap is deferred to OnUIAnimationFinish with this instance's
                    // m_lastMenu.
                    m_animPos.Play(OnUIAnimationFinish);
                }
            }
        }
        else
        {
            // Without an AnimationPosition, the swap happens immediately. UIShowProccess is not
            // called, so background and gun-camera handling are skipped.
            m_lastMenu.SetActive(false);
            m_currentMenu.SetActive(true);
        }

        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 0);
    }

    /// <summary>
    /// Returns to the main menu from any canvas. It shows the 3D background, advances the guide
    /// (loadGuide 1, step 29, BackBtn) and hides the first canvas field that matches m_currentMenu.
    /// The weapon canvas also hides the gun camera. Then it shows main and sends CHANGEBUTTONTOBACK
    /// 1.
    /// </summary>
    public static void back()
    {
        vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
        SaveManager.Instance.loadGuide(1);
        vp_GlobalEvent<int>.Send("GUIDE_FINISH", 29);
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "ClickButton", "BackBtn");
        m_playerUi.SetActive(true);
        if (m_currentMenu == m_weponMenu)
        {
            m_weponMenu.SetActive(false);
            m_gunUi.SetActive(false);
        }
        else if (m_currentMenu == m_levelMenu)
        {
            m_levelMenu.SetActive(false);
        }
        else if (m_currentMenu == m_shopMenu)
        {
            m_shopMenu.SetActive(false);
        }
        else if (m_currentMenu == m_missionMenu)
        {
            m_missionMenu.SetActive(false);
        }
        else if (m_currentMenu == m_equipMenu)
        {
            m_equipMenu.SetActive(false);
        }
        else if (m_currentMenu == m_itemMenu)
        {
            m_itemMenu.SetActive(false);
        }
        else if (m_currentMenu == m_roleCanvas)
        {
            m_roleCanvas.SetActive(false);
        }
        else if (m_currentMenu == m_rankCanvas)
        {
            m_rankCanvas.SetActive(false);
        }
        else if (m_currentMenu == GoldenCanvas)
        {
            GoldenCanvas.SetActive(false);
        }
        else if (m_currentMenu == m_PVPCanvas)
        {
            m_PVPCanvas.SetActive(false);
        }
        else if (m_currentMenu == m_baseMenu)
        {
            m_baseMenu.SetActive(false);
        }
        else if (m_currentMenu == HonorShop)
        {
            HonorShop.SetActive(false);
        }
        else if (m_currentMenu == TurnCanvas)
        {
            TurnCanvas.SetActive(false);
        }
        else if (m_currentMenu == m_droneCanvas)//转盘抽奖
        {
            m_droneCanvas.SetActive(false);
        }
		else if (m_currentMenu == m_turnActCanvas)
		{
			m_turnActCanvas.SetActive (false);
		}

        m_mainMenu.SetActive(true);
        // Checked before m_currentMenu is reassigned, so the return push is sent only when a
        // non-main canvas was actually left.
        if (m_currentMenu != m_mainMenu)
        {
            PushManager.Instance.PushPoint("returnPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
        }
        m_currentMenu = m_mainMenu;
        GuideManager.Instance().skipGuideNext();
        vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);

        // Covers a first entry that went straight into a submenu: the main-UI guide starts on the
        // first return.
        if (MainUiControl.m_isFirst)
        {
            MainUiControl.m_isFirst = false;
            GuideSystem.ShieldTouch();
            vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                "EnterUI", "mainUI");
        }
    }

    /// <summary>
    /// The callback passed to m_animPos.Play. It hides the remembered canvas if there is one, shows
    /// the new current canvas, then applies that canvas's extras. The null check matters when this
    /// instance never set m_lastMenu, such as the chains started from initEnterLevel.
    /// </summary>
    void OnUIAnimationFinish()
    {
        if (m_lastMenu != null)
        {
            m_lastMenu.SetActive(false);
        }
        m_currentMenu.SetActive(true);
        UIShowProccess();
    }

    /// <summary>
    /// Sends HIDEBACKGROUND_3D for most canvases. The weapon canvas also shows the gun camera. The
    /// equip canvas instead schedules the guide after 0.4 s. Role, rank and PVP leave the
    /// background unchanged.
    /// </summary>
    void UIShowProccess()
    {
        if (m_currentMenu == m_weponMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
            m_gunUi.SetActive(true);
        }
        else if (m_currentMenu == m_levelMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_shopMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_missionMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_equipMenu)
        {
            TimerUtil.In(0.4f, guideRoleUI);
        }
        else if (m_currentMenu == m_itemMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_roleCanvas)
        {
        }
        else if (m_currentMenu == m_rankCanvas)
        {
        }
        else if (m_currentMenu == GoldenCanvas)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_PVPCanvas)
        {
        }
        else if (m_currentMenu == m_baseMenu)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == HonorShop)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == TurnCanvas)
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
        else if (m_currentMenu == m_droneCanvas)//转盘抽奖
        {
            vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
        }
		else if (m_currentMenu == m_turnActCanvas)
		{
			vp_GlobalEvent.Send(EventName.HIDEBACKGROUND_3D);
		}
    }

    /// <summary>
    /// Sends the guide's RoleUI entry and lifts the touch shield that the Imagefuc1 branch set on
    /// press.
    /// </summary>
    void guideRoleUI()
    {
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName",
                    "EnterUI", "RoleUI");
        GuideSystem.NoShieldTouch();
    }

    #region 点击新庄园处理逻辑
    /// <summary>
    /// Entry to the base runs as a callback chain, each step started by the previous one's success.
    /// A missing UID triggers GetUid, then a statistics upload. Next come player state, an optional
    /// upload of a local order, base info, the rob list, robbers and finance. Only the final step
    /// instantiates the base and plays the animation. Most failure paths mark main as current,
    /// restore the back button (1) and show an error popup.
    /// </summary>
    void ClickBaseButton()
    {
        if (SaveManager.Instance.GetUID() == 0)
        {
            GetUid();
        }
        else
        {
            GetPlayerState();
        }
    }

    void GetUid()
    {
        uint cmd = 100000;
        pvp.GetUidReq req = new pvp.GetUidReq();
        HttpUtility.Instance.HttpRequest(3, false, true,cmd, req, ShowUid);
    }

    void ShowUid(uint cmd, byte[] content)
    {
        pvp.GetUidRes rsp = PackCodec.Deserialize<pvp.GetUidRes>(content);
        if (rsp != null)
        {
            // The new uid is stored under the "UID" key before the chain continues.
            PlayerPrefs.SetInt("UID", rsp.uid);
            NetWorkUtil.Log("" + rsp.uid);

            // Whenever a uid is issued here, two item counts are set to fixed values;
            // OnHonorShopGetUid sets the same ones.
            ItemManager.instance.SetItemNum(404, 3);
			ItemManager.instance.SetItemNum(8012, 2);

            // UploadStatistics receives GetPlayerState as its continuation, so the chain resumes
            // only through that call.
            NetUtil.Instance.UploadStatistics(GetPlayerState);
        }
        else
        {
            // Failure abandons the base target and marks main as current, so a later transition
            // compares against main.
            m_currentMenu = m_mainMenu;
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }


    void GetPlayerState()
    {
        NetUtil.Instance.GetPlayerState(OnGetPlayerState);
    }

    void OnGetPlayerState(uint _cmd, byte[] _content)
    {
        pvp.GetPlayerStateRes rsp = PackCodec.Deserialize<pvp.GetPlayerStateRes>(_content);
        if (rsp != null)
        {
            // The nickname check comes before the status check, so an empty network name opens the
            // nickname popup whatever the server status is.
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                m_currentMenu = m_mainMenu;
                m_currentMenu.SetActive(true);
                vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
                vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
            }
            else
            {
                if(rsp.status==0)
                {
                    BaseManager.Instance.PlayerInfo = rsp.player;
                    // Player data and honor are stored before any pending order is uploaded, so
                    // the base sees this server state.
                    CurrencyManager.Instance.SetHonor(rsp.player.honor, 48);
                    CheckSMSPAY();
                }else
                {
                    m_currentMenu = m_mainMenu;
                    m_currentMenu.SetActive(true);
                    vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
                    vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
                    PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
                }
            }
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void GotoBase()
    {
        uint cmd = 100004;
        pvp.QueryBaseInfoReq req = new pvp.QueryBaseInfoReq();
        HttpUtility.Instance.HttpRequest(3, false, true,cmd, req, OnGotoBase);
    }

    void OnGotoBase(uint cmd, byte[] content)
    {
        pvp.QueryBaseInfoRes rsp = PackCodec.Deserialize<pvp.QueryBaseInfoRes>(content);
        if (rsp != null)
        {
            if (rsp.status == 0)
            {
                BaseManager.Instance.BaseInfo = rsp.base_info;
                GetRobListLog();
            }
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    /// <summary>
    /// An order saved locally but not uploaded is sent first; with none pending, the chain moves
    /// straight on to GotoBase.
    /// </summary>
    void CheckSMSPAY()
    {
        uint cmd = 100008;
        pvp.RMBSynPackgeReq req = SaveManager.Instance.GetUnUploadOrder();
        if (req != null)
        {
            HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnCheckSMSPAY);
        }
        else
        {
            GotoBase();
        }
    }

    void OnCheckSMSPAY(uint cmd, byte[] content)
    {
        pvp.RMBSynPackgeRes rsp = PackCodec.Deserialize<pvp.RMBSynPackgeRes>(content);
        if (rsp != null)
        {
            // On status 0 the purchased package is granted with source ITEM_BASE. With any status
            // the local order is deleted so it is not sent again, and the chain continues. A null
            // response keeps the order and shows text 552.
            if (rsp.status == 0)
            {
                BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)rsp.packge_info.packge_ID);
                BuyManager.GetInstance().AddItem(info, DataReportManager.EN_ITEMSOURCE.ITEM_BASE);
                SaveManager.Instance.DeleteLocalOrder();
                GotoBase();
            }
            else
            {
                SaveManager.Instance.DeleteLocalOrder();
                GotoBase();
            }
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(552), false, 0, null, null, null);
        }
    }

    #endregion
    #region 点击荣耀商店处理逻辑
    /// <summary>
    /// Same opening as ClickBaseButton, but the chain continues through GetPlayerInfo,
    /// CanGotoHonorShop and GotoHonorShop. The honor shop path never changed m_currentMenu, so its
    /// failure paths only restore the back button and show a popup.
    /// </summary>
    void ClickHonorShopButton()
    {
        if (SaveManager.Instance.GetUID() == 0)
        {
            HonorShopGetUid();
        }
        else
        {
            GetPlayerInfo();
        }
    }

    /// <summary>
    /// Second step of the base chain, after OnGotoBase. The request carries the uid and the current
    /// weapon and defense powers.
    /// </summary>
    void GetRobListLog()
    {
        uint cmd = 100052;
        pvp.GetRobListReq req = new pvp.GetRobListReq();
        req.uid = SaveManager.Instance.GetUID();
        req.attack = PVP_PublicMethod.GetWeaponPower();
        req.defend = PVP_PublicMethod.GetDefensePower();
        HttpUtility.Instance.HttpRequest(3, false, false,cmd, req, OnGetRobListLog);
    }

    void OnGetRobListLog(uint _cmd, byte[] _content)
    {
        pvp.GetRobListRes rsp = PackCodec.Deserialize<pvp.GetRobListRes>(_content);
        // Continues only when a response parsed and its status is 0; any other case returns to the
        // main menu.
        if (rsp != null && rsp.status == 0)
        {
            BaseManager.Instance.RobListData = rsp.roblist;
            GetRobberLog();
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void GetRobberLog()
    {
        uint cmd = 100054;
        pvp.GetRobbersReq req = new pvp.GetRobbersReq();
        req.uid = SaveManager.Instance.GetUID();
        HttpUtility.Instance.HttpRequest(3,false,false,cmd, req, OnGetRobberLog);
    }

    void OnGetRobberLog(uint _cmd, byte[] _content)
    {
        pvp.GetRobbersRes rsp = PackCodec.Deserialize<pvp.GetRobbersRes>(_content);
        if (rsp != null && rsp.status == 0)
        {
            BaseManager.Instance.RobberData = rsp.robbers;
            RefreshFinance();
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    /// <summary>
    /// Last request of the base chain; its callback builds the base canvas.
    /// </summary>
    void RefreshFinance()
    {
        uint cmd = 100056;
        pvp.QueryFinancialReq req = new pvp.QueryFinancialReq();
        HttpUtility.Instance.HttpRequest(3, false,false,cmd, req, OnRefreshFinance);
    }

    void OnRefreshFinance(uint _cmd, byte[] _content)
    {
        pvp.QueryFinancialRes rsp = PackCodec.Deserialize<pvp.QueryFinancialRes>(_content);
        if (rsp != null && rsp.status == 0)
        {
            // The three finance values are stored before the base canvas is instantiated.
            BaseManager.Instance.BaseFinanceInfo.Level = rsp.financial_level;
            BaseManager.Instance.BaseFinanceInfo.FinancialInfo = rsp.financial_info;
            BaseManager.Instance.BaseFinanceInfo.LevelUpCost = rsp.levelup_cost;

            m_baseMenu = MainSceneControl.Instance.InstantiateBase();
            m_currentMenu = m_baseMenu;
            // Kept inactive so the canvas appears only when OnUIAnimationFinish activates it and
            // hides the previous one.
            m_baseMenu.SetActive(false);

            m_animPos.Play(OnUIAnimationFinish);
        }
        else
        {
            m_currentMenu = m_mainMenu;
            m_currentMenu.SetActive(true);
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            vp_GlobalEvent.Send(EventName.SHOWBACKGROUND_3D);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void HonorShopGetUid()
    {
        uint cmd = 100000;
        pvp.GetUidReq req = new pvp.GetUidReq();
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnHonorShopGetUid);
    }

    void OnHonorShopGetUid(uint cmd, byte[] content)
    {
        pvp.GetUidRes rsp = PackCodec.Deserialize<pvp.GetUidRes>(content);
        if (rsp != null)
        {
            PlayerPrefs.SetInt("UID", rsp.uid);
            NetWorkUtil.Log("" + rsp.uid);

            ItemManager.instance.SetItemNum(404, 3);
			ItemManager.instance.SetItemNum(8012, 2);
            
            NetUtil.Instance.UploadStatistics(GetPlayerInfo);
        }
        else
        {
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void GetPlayerInfo()
    {
       NetUtil.Instance.GetPlayerState(OnGetPlayerInfo);
    }

    void OnGetPlayerInfo(uint cmd, byte[] content)
    {
        pvp.GetPlayerStateRes rsp = PackCodec.Deserialize<pvp.GetPlayerStateRes>(content);
        if (rsp != null)
        {
            if (string.IsNullOrEmpty(SaveManager.Instance.GetPlayerNetName()))
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NikeName, true);
                vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            }
            else if (rsp.status == 0)
            {
                CurrencyManager.Instance.SetHonor(rsp.player.honor, 48);
                CanGotoHonorShop();
            }
            else if (rsp.status == 6)
            {
                HttpUtility.Instance.ShowLoading();
                TimerUtil.In(1, () =>
                {
                    HttpUtility.Instance.RemoveLoading();
                    GetPlayerInfo();
                });
                vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            }
        }
        else
        {
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }

    void CanGotoHonorShop()
    {
        uint cmd = 100008;
        pvp.RMBSynPackgeReq req = SaveManager.Instance.GetUnUploadOrder();
        if (req != null)
        {
            HttpUtility.Instance.HttpRequest(3, false, true,cmd, req, OnCanGotoHonorShop);
        }
        else
        {
            GotoHonorShop();
        }
    }

    void OnCanGotoHonorShop(uint cmd, byte[] content)
    {
        pvp.RMBSynPackgeRes rsp = PackCodec.Deserialize<pvp.RMBSynPackgeRes>(content);
        if (rsp != null)
        {
            if (rsp.status == 0)
            {
                BuyManager.KindsInfo info = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)rsp.packge_info.packge_ID);
                // Same order upload as OnCheckSMSPAY, but the granted package is credited with
                // source ITEM_HONORSHOP before the shop is queried.
                BuyManager.GetInstance().AddItem(info, DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP);
                SaveManager.Instance.DeleteLocalOrder();
                GotoHonorShop();
            }
            else
            {
                SaveManager.Instance.DeleteLocalOrder();
                GotoHonorShop();
            }
        }
        else
        {
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(552), false, 0, null, null, null);
        }
    }

    void GotoHonorShop()
    {
        uint cmd = 100026;
        pvp.QueryPackgeBuyNumReq req = new pvp.QueryPackgeBuyNumReq();
        req.packge_id = 0;
        HttpUtility.Instance.HttpRequest(3, false, true, cmd, req, OnGotoHonorShop);
    }

    void OnGotoHonorShop(uint cmd, byte[] content)
    {
        pvp.QueryPackgeBuyNumRes rsp = PackCodec.Deserialize<pvp.QueryPackgeBuyNumRes>(content);
        if (rsp != null)
        {
            if (rsp.status == 0)
            {
                DataReportManager.instance.ReportEnter(DataReportManager.EN_ITEMSOURCE.ITEM_MAININTERFACE);

                // Purchase counts are handed to HonorShopManager before the canvas is
                // instantiated. The canvas then stays inactive until the animation callback shows
                // it.
                HonorShopManager.Instance.SetGoodsBuyNum(rsp);
                HonorShop = MainSceneControl.Instance.InstantiateHonorShop();
                m_currentMenu = HonorShop;
                m_currentMenu.SetActive(false);
                m_animPos.Play(OnUIAnimationFinish);
            }
        }
        else
        {
            vp_GlobalEvent<int>.Send(EventName.CHANGEBUTTONTOBACK, 1);
            PopUiManager.GetInstance().ShowNetError(rsp == null ? -2 : rsp.status);
        }
    }
    #endregion
}
