/*
 * Drives the main menu screen. Awake finds the panels, buttons, tips and effects under this object
 * by hierarchy path and registers long-lived global event handlers. OnEnable wires the button
 * listeners and a second set of handlers, and OnDisable and OnDestroy remove these two sets. Gift,
 * activity, VIP, first-purchase and ad entries are shown or hidden from save data, purchase
 * records and activity lists, and are rechecked when player data, diamonds or payment state
 * change. One back button moves between the main view and two sliding panels, player detail and
 * character purchase, using m_sprite[4] while a panel is open and m_sprite[5] on the main view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections;
using DG.Tweening;
using System;
using pvp;
using Network;
using CodeStage.AntiCheat.ObscuredTypes;
using ProtoBuf;
using BestHTTP;

public class MainUiControl : MonoBehaviour
{
	/// <summary>
	/// Holds the time request sent by getTime; each call replaces it, and the reply goes to
	/// GetNetTime.
	/// </summary>
	private HTTPRequest request;
    private GameObject m_panelInfo;
    private GameObject m_PanelBtm;
    private AnimationPosition m_animPos;
    private GameObject DetailButtonObject;
    private Button m_UIPlayerButton;
    /// <summary>
    /// Rebuilt by RefreshPresentButtons. Entries 0 to 2 are filled from purchase records and entry
    /// 3 keeps its default false. ShowPresent reads it, so a refresh must have run first; OnEnable
    /// runs one.
    /// </summary>
    private bool[] haveArr;
    [SerializeField]
    private Sprite[] m_sprite;
    private GameObject m_settingObject;
    private GameObject m_helpObject;
    private GameObject m_aboutObject;
    private Text m_aboutText;
    private Text m_versionText;
    private GameObject m_updateInfoObject;
    private Text m_updateInfoText;

    private GameObject m_vipObject;
    private GameObject m_vipEffect;
    private GameObject m_moreGameObject;
    private GameObject m_redPoint;
    private GameObject m_vipGoldEffect;
    private GameObject m_vipRedPoint;
    private GameObject m_presentAttendPoint;

    /// <summary>
    /// True while the normal main view is shown. ShowCharacterBuy sets it false and UIReset sets it
    /// true. Together with m_ADTime it decides whether the ad button is visible.
    /// </summary>
    private bool m_isCharacter = true;
    /// <summary>
    /// Both accessors call AdjustShowAD, so reading this property also reapplies the ad button's
    /// visibility.
    /// </summary>
    public bool Character
    {
        set
        {
            m_isCharacter = value;
            AdjustShowAD();
        }

        get
        {
            AdjustShowAD();
            return m_isCharacter;
        }
    }

    /// <summary>
    /// False during the 300-second cooldown that WaitNextAD runs after an ad reward.
    /// </summary>
    private bool m_ADTime = true;
    public bool ADTime
    {
        set
        {
            m_ADTime = value;
            AdjustShowAD();
        }

        get
        {
            AdjustShowAD();
            return m_ADTime;
        }
    }
    /// <summary>
    /// UpdateTime acts once m_beginTime passes this value, so the countdown text refreshes about
    /// once per second.
    /// </summary>
    private float m_intervalTime = 0.99f;
    private Button m_btnBack;
    private Button m_signInButton;
    private Image m_signInTipImg;
    private GameObject m_actTipGo;
    private Text versionText;
    private Button newYearButton;
    private Button gunGodButton;
    private Button turnTableButton;
    private Button cheapButton;
    private Button m_collectionActButton;
    private Button signInCenterButton;
    private Button m_droneButton;
    private Button m_qqButton;
    private Button m_btnValentine;
    private Button m_turnActButton;
    private Button m_tenStarButton;
    private Button m_CatDogBigFight;
    private Button m_googleADButton;
    private Button m_facebookButton;
    private Button m_freeGiftButton;
    private Button m_FirstGiftButton;
    private GameObject m_baseUpgradeIcon;
    private Transform m_FirstGiftButtonEFF;
    private Text m_serverText;
    private Text m_uidText;
    private Image m_honorShop;
    private GameObject m_backHand;
    private Button m_characterSwitchButton;
    private GameObject[] m_handObj;
    private GameObject m_characterBuyPanel;
    private GameObject m_ef_male;
    private GameObject m_ef_female;
    private Image m_characterIcon;
    private Text m_characterName;
    private Text m_characterIntro;
    private Text m_characterAttribute;
    private Button m_newPlayerGiftButton;
    private GameObject m_newPlayerGiftGo;
    public static bool m_isFirst = true;
    private Button m_CheapGiftButton;
    private GameObject m_onlineGo;
    private Button m_onlineButton;
    private GameObject m_onlineTipGo;
    private Text m_onlineTimeText;
    private GameObject m_timeGo;
    private Button m_moneyActivityButton;
    private GameObject m_moneyActivityTip;

    /// <summary>
    /// Seconds left until the next online reward, as computed in UpdateTime.
    /// </summary>
    private float m_timeValue = 0.0f;

    public void MoreGame()
    {
        SdkManager.GetInstance().MoreGame();
    }

    public void GoSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(true);
    }

    public void BackTitle()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
    }

    public void BackSetting()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        // Returns from whichever of the three subpages is open to the settings panel by hiding all
        // of them.
        m_settingObject.SetActive(true);
        m_helpObject.SetActive(false);
        m_aboutObject.SetActive(false);
        m_updateInfoObject.SetActive(false);
    }

    public void BackUpdateInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_updateInfoObject.SetActive(false);
    }

    public void GoHelp()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_helpObject.SetActive(true);
    }

    public void GoAbout()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(true);
    }

    public void GoCdKey()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().CreatePopUI("common/CdKeyBoard");
    }

    /// <summary>
    /// Runs once per instance. Wealth and money-activity data are loaded first, because the
    /// refreshes sent below read them. Transform.Find and GameObject.Find return null for a path
    /// that does not exist, and the chained gameObject or GetComponent call then throws. Handlers
    /// registered here stay until OnDestroy, unlike the ones OnEnable adds.
    /// </summary>
    void Awake()
    {
        WealthChange.UpdateData();
        MoneyActivitySave.LoadActivityRmb();
        MoneyActivitySave.LoadAll();
        GlobalLevelData.Instance.m_curScene = "MenuScene";
        // Red point on the equip tab. It starts hidden, and CheckEquip sets its real state in
        // Start and on each refresh.
        m_equipRed = transform.Find("PanelBtm/Imagefuc1/RedState").gameObject;
        m_equipRed.SetActive(false);
        // Found with GameObject.Find across the whole scene rather than under this transform. It
        // starts hidden and is switched by UPDATE_BACK_HAND through setBackHand.
        m_backHand = GameObject.Find("TopCanvas/PanelTop/BackBtn/backHand").gameObject;
        m_backHand.SetActive(false);
        signInCenterButton = transform.Find("PanelPresent/PresentAttendance").GetComponent<Button>();
        SaveManager.Instance.loadSignInDate();
        // The handler is registered before the send on the next line, so updateSignInImage runs at
        // once for this instance.
        vp_GlobalEvent.Register(EventName.UPDATE_SIGNIN_IMG, new vp_GlobalCallback(updateSignInImage));
        vp_GlobalEvent.Send(EventName.UPDATE_SIGNIN_IMG);
        // Starts an asynchronous time request; its reply sets the sign-in state in GetNetTime.
        getTime();
        vp_GlobalEvent<bool>.Register(EventName.UPDATE_BACK_HAND, setBackHand);
        vp_GlobalEvent.Register(EventName.CHANGE_SIGN_TIPS, new vp_GlobalCallback(setSignInTipState));
        vp_GlobalEvent.Register(EventName.CHANGE_DIAMOND, RefreshFirst);
        m_moneyActivityButton = transform.Find("PanelPresent/MoneyActivity").GetComponent<Button>();
        m_moneyActivityTip = transform.Find("PanelPresent/MoneyActivity/TipImg").gameObject;
        vp_GlobalEvent.Register(EventName.OPEN_MONEY_ACTIVITY, RefreshMoneyActivity);
        vp_GlobalEvent.Register(EventName.CHANGE_MONEY_ACTIVITY_TIPS, RefreshMoneyActivity);
        // Sent right after both registrations so RefreshMoneyActivity sets the entry and its tip
        // from the data loaded above.
        vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
        m_animPos = GetComponent<AnimationPosition>();
        m_btnBack = GameObject.Find("BackBtnImage").GetComponent<Button>();
        // The back button starts with the main-view sprite, and SetNativeSize resizes it to that
        // sprite's pixel size.
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();
        // The button sits outside this canvas and works while a menu hides it.
        m_btnBack.onClick.AddListener(OnBack);
        m_moreGameObject = GameObject.Find("moreGame").gameObject;
        m_vipObject = GameObject.Find("PanelPresent/PresentVip").gameObject;
        m_vipEffect = GameObject.Find("PanelPresent/PresentVip/uief_libaotubiao-liuguang").gameObject;
        m_vipRedPoint = transform.Find("PanelPresent/PresentVip/TipImg").gameObject;
        m_presentAttendPoint = transform.Find("PanelPresent/PresentAttendance/TipImg").gameObject;
        m_vipGoldEffect = GameObject.Find("PanelPresent/PresentVip/ef_vip_tex").gameObject;
        m_vipGoldEffect.SetActive(false);
        m_redPoint = GameObject.Find("missionNewMess").gameObject;
        m_CheapGiftButton = transform.Find("PanelPresent/CheapGift").GetComponent<Button>();
        m_actTipGo = transform.Find("PanelPresent/PresentCenter/TipImg").gameObject;
        versionText = transform.Find("VersionText").GetComponent<Text>();
        newYearButton = transform.Find("SBGift/NewYearGift").GetComponent<Button>();
        gunGodButton = transform.Find("SBGift/GunGodGift").GetComponent<Button>();
        cheapButton = transform.Find("PanelPresent/CheapButton").GetComponent<Button>();
        turnTableButton = transform.Find("TurnTableButton").GetComponent<Button>();
        m_collectionActButton = transform.Find("CollectionActivityButton").GetComponent<Button>();
        m_droneButton = transform.Find("DroneButton").GetComponent<Button>();
        m_qqButton = transform.Find("QQButton").GetComponent<Button>();
        m_turnActButton = transform.Find("SBGift/TurnActButton").GetComponent<Button>();
        m_tenStarButton = transform.Find("SBGift/TenStarButton").GetComponent<Button>();
        m_actTipGo.SetActive(false);
        m_newPlayerGiftButton = transform.Find("PanelPresent/NewPlayerGift").GetComponent<Button>();
        m_newPlayerGiftButton.gameObject.SetActive(false);
        m_newPlayerGiftGo = transform.Find("NewPlayerGiftPanel").gameObject;
        m_newPlayerGiftGo.SetActive(false);
        m_btnValentine = transform.Find("SBGift/ValentineButton").GetComponent<Button>();
        m_CatDogBigFight = transform.Find("SBGift/CatDogBigFight").GetComponent<Button>();
        m_googleADButton = transform.Find("GoogleADButton").GetComponent<Button>();
        m_facebookButton = transform.Find("SettingPanel/bg/FacebookButton").GetComponent<Button>();
        m_freeGiftButton = transform.Find("SBGift/FreeGift").GetComponent<Button>();
        m_FirstGiftButton = transform.Find("PanelPresent/FirstGifts").GetComponent<Button>();
        m_moreGameObject.SetActive(false);
        m_aboutObject = transform.Find("AboutPanel").gameObject;
        m_aboutText = transform.Find("AboutPanel/bg/aboutInfo").GetComponent<Text>();
        // Replace swaps every occurrence of each placeholder word in the about text for the
        // version, channel name and UID from FunctionSwitch.
        m_aboutText.text = m_aboutText.text.Replace("gameversion", FunctionSwitch.VERSION);
        m_aboutText.text = m_aboutText.text.Replace("channelID", FunctionSwitch.CHANNEL_NAME);
        m_aboutText.text = m_aboutText.text.Replace("UID", FunctionSwitch.UID);
        m_settingObject = transform.Find("SettingPanel").gameObject;
        m_helpObject = transform.Find("HelpPanel").gameObject;
        m_helpObject.SetActive(false);
        m_settingObject.SetActive(false);
        m_aboutObject.SetActive(false);
        m_panelInfo = transform.Find("PanelInfo").gameObject;
        m_PanelBtm = transform.Find("PanelBtm").gameObject;
        // Effect child of the first-gift button. RefreshFirst switches it separately from the
        // button itself.
        m_FirstGiftButtonEFF = m_FirstGiftButton.transform.Find("ef_ui_longqiang").GetComponent<Transform>();
        m_panelInfo.SetActive(false);

        m_updateInfoObject = transform.Find("UpdateInfoPanel").gameObject;
        m_updateInfoText = transform.Find("UpdateInfoPanel/bg/scrollrect/updateInfo").GetComponent<Text>();
        m_updateInfoObject.SetActive(false);

        m_serverText = transform.Find("ServerText").GetComponent<Text>();
        m_uidText = transform.Find("UIDText").GetComponent<Text>();

        m_baseUpgradeIcon = transform.Find("PanelBtm/Imagefuc5/BaseUpgrade").gameObject;

        m_honorShop = transform.Find("PanelBtm/Imagefuc7").GetComponent<Image>();
        m_honorShop.sprite = IconManager.Instance.GetSpriteByImgName("TextImage/HonorShop_light");

        GameObject uiplayer_controller = gameObject.transform.Find("PanelInfo/UIPlayerController").gameObject;
        m_UIPlayerButton = uiplayer_controller.GetComponent<Button>();
        // The player controller button can only be clicked while a sliding panel is open.
        // OnShowPlayerDetail and OnShowCharacterBuy enable it and UIReset disables it.
        m_UIPlayerButton.interactable = false;

        DetailButtonObject = gameObject.transform.Find("PlayerDetailButton").gameObject;
        DetailButtonObject.SetActive(true);

        m_characterSwitchButton = transform.Find("CharacterSwitchButton").GetComponent<Button>();
        m_characterBuyPanel = transform.Find("CharacterBuy").gameObject;
        m_characterBuyPanel.SetActive(false);
        m_ef_male = transform.Find("CharacterSwitchButton/ef_ui_lang").gameObject;
        m_ef_female = transform.Find("CharacterSwitchButton/ef_ui_long").gameObject;
        m_characterIcon = transform.Find("CharacterSwitchButton/Icon").GetComponent<Image>();
        m_characterName = transform.Find("CharacterBuy/CharacterInfoBoard/infoTitle").GetComponent<Text>();
        m_characterIntro = transform.Find("CharacterBuy/CharacterInfoBoard/InfoText").GetComponent<Text>();
        m_characterAttribute = transform.Find("CharacterBuy/CharacterInfoBoard/AttributeText").GetComponent<Text>();
        // Sets the switch button's effect and icon to match the saved role before anything is
        // shown.
        SwitchRole();
		vp_GlobalEvent<int>.Register(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
        m_weaponRed = transform.Find("PanelBtm/Imagefuc2/weaponRedState").gameObject;
        versionText.text = FunctionSwitch.VERSION;
        // A one-entry array; setShowHand only touches index 0.
        m_handObj = new GameObject[1];
        m_handObj[0] = transform.Find("SelectMode/Mode/SceneButton/modeHand").gameObject;
        vp_GlobalEvent<bool>.Register(EventName.SET_HAND, setShowHand);
        vp_GlobalEvent.Register(EventName.ATTENDMONTHDAY, AttendMonthHand);
        // Applies the guide finger's starting visibility from isShowHand.
        showHand001();

        // In the Windows editor the money activity is forced on and saved, so RefreshMoneyActivity
        // shows its entry the next time it runs.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            MoneyActivityChange.m_isOpenMoney = 1;
            MoneyActivitySave.SaveAll();
            BuyCallBackManager.m_isOpenMoneyActivity = true;
        }
        vp_GlobalEvent.Register(EventName.HIDE_FREE_GIFT, HideFreeGift);
    }

    public void showHand001()
    {
        setShowHand(isShowHand());
    }

    /// <summary>
    /// A request to show the finger is dropped when isShowHand says it should not appear, so
    /// SET_HAND senders cannot force it on, while hiding always goes through. Example: during a
    /// guide, isShow true returns without change, and isShow false hides the finger.
    /// </summary>
    public void setShowHand(bool isShow)
    {
        if(!isShowHand()&&isShow)
            return;
        m_handObj[0].SetActive(isShow);
    }
    /// <summary>
    /// True only when no guide is running, the guide switch is on, and the highest level reached is
    /// at most the guide_finger value in row 0 of initial_info. Example: max level 3 with
    /// guide_finger 5 shows the finger; max level 6 hides it.
    /// </summary>
    public static bool isShowHand()
    {
        if (GuideSystem.Instance().isGuideIng())
            return false;
        if (!FunctionSwitch.m_isGuide)
            return false;

        return SaveManager.Instance.GetMaxLevel() <= initial_info.Instance().getFloat(0, "guide_finger");
    }
    /// <summary>
    /// Handles CHANGEBUTTONTOBACK. A value of 0 only swaps in the back sprite. A value of 1
    /// restores the main-view sprite, resets the slide animation and runs UIReset. Any other value
    /// does nothing.
    /// </summary>
    private void changeButtonBack(int para1)
    {
        switch(para1)
        { 
		case 0:
			{
		        m_btnBack.image.sprite = m_sprite[4];
		        m_btnBack.image.SetNativeSize();
		        break;
			}
		case 1:
			{
		        m_btnBack.image.sprite = m_sprite[5];
    		    m_btnBack.image.SetNativeSize();
			    m_animPos.Reset();
			    UIReset();
			    break;
			}
		default:
			break;
		}
    }

    public void getTime()
    {
        request = HttpUtility.Instance.GetTimeHttp();
        request.MethodType = HTTPMethods.Post;
        // The connect timeout is 3 seconds and the overall request timeout 1 second; the callback
        // is set before Send so the reply has a handler.
        request.ConnectTimeout = TimeSpan.FromSeconds(3);
        request.Timeout = TimeSpan.FromSeconds(1);
        request.Callback = GetNetTime;
        request.Send();
    }


    public void GetNetTime(BestHTTP.HTTPRequest originalRequest, BestHTTP.HTTPResponse response)
    {
        // Only a non-null response reaches SignInManager; a null one leaves the sign-in state as
        // it was.
        if(response!=null)
        {
            SignInManager.setSignState(response);
        }
    }
    /// <summary>
    /// Runs after Awake and the first OnEnable. It applies owned VIP, today's attendance tip and
    /// any jump requested through the GlobalData exit flags, then may open the sign-in center and
    /// the activity center on first login. The weapon and shop flags are cleared after use, so the
    /// same jump does not repeat on a later Start.
    /// </summary>
    void Start()
    {
        if(BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre))
        {
            VipManage.GetInstance().SetIsBuyVip(true);
            m_vipRedPoint.gameObject.SetActive(false);
        }

        if (SaveManager.Instance.IsAttToday())
        {
            m_presentAttendPoint.gameObject.SetActive(false);
        }
        else
        {
            m_presentAttendPoint.gameObject.SetActive(true);
        }
        ChangeVipImage();
        if (GlobalData.m_exitToEquip)
        {
            MainFunc.gotoEquip();
        }

        if(GlobalData.m_exitToWeapon)
        {
            // Opens the weapon screen on the ID of the weapon in the player's first slot.
            MainFunc.gotoWeapon((int)PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID);
            GlobalData.m_exitToWeapon = false;
        }

        if(GlobalData.m_exitToShop)
        {
            MainFunc.gotoShop(GameDefine.EN_GoodType.GoodWeapen);
            // If either of the two yellow weapons is not yet owned, ShowPresent(2) opens the third
            // present the player does not own, counted in haveArr order.
            if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowAK47) ||
               (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_YellowM82A1)))
            {
                ShowPresent(2);
            }
            GlobalData.m_exitToShop = false;
        }
        
        CheckEquip();
        
        // Clearing m_firstLogin inside this block keeps later Start calls from repeating it until
        // something sets the flag again.
        if (GlobalData.m_firstLogin)
        {
            // The sign-in center opens on its own only after level 16 of mode group 1 is unlocked.
            if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(16))
            {
                OpenNewSignInCenter();
            }
            GlobalData.m_firstLogin = false;
            m_actTipGo.SetActive(true);
            if (!GlobalData.m_isNewPlayer)
            {
                PushManager.Instance.PushPoint("enterPush", SaveManager.Instance.ModeGroup[1].GetUnlockLevel().ToString());
                if(SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(16))
				{
	                // DayOfWeek converts to 0 for Sunday through 6 for Saturday. Monday checks
	                // activity mode 10, Friday to Sunday check mode 9, and Tuesday to Thursday
	                // open nothing. The activity center opens only if that mode's task check
	                // passes, and CHOOSEACTITEM then selects the same mode inside it.
	                switch (Convert.ToInt32(DateTime.Now.DayOfWeek))
	                {
	                    case 1:
                            {
	                            if (UDActMgr.CheckActTask(10, UDActMgr.GetActByMode(10)))
	                            {
	                                OpenActCenter();
	                                vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM,10);
	                            }
	                            break;
                            }
	                    case 0:
	                    case 5:
	                    case 6:
                            {
	                            if (UDActMgr.CheckActTask(9, UDActMgr.GetActByMode(9)))
	                            {
	                                OpenActCenter();
	                                vp_GlobalEvent<int>.Send(EventName.CHOOSEACTITEM, 9);
	                            }
	                            break;
                            }
	                }
					}
            }
        }

        // PopUpdateBoard sets m_inGame, so notices pop only on the first qualifying Start unless
        // that flag is reset.
        if (!GlobalData.m_isNewPlayer && !GlobalData.m_inGame && NoticeBoardData.Instance.NoticeList.Count > 0)
        {
            PopUpdateBoard();
        }

        // A version change clears turn data according to the lucky_reset table and then stores the
        // new version, so later checks see the two values as equal. TryClearTurnData has to run
        // before the assignment because it looks rows up by the old version.
        if (GlobalData.m_lastversion != FunctionSwitch.VERSION && !GlobalData.m_isNewPlayer)
        {
            TryClearTurnData();
            GlobalData.m_lastversion = FunctionSwitch.VERSION;
        }

        CheckBaseUpgrade();

        RefreshFirst();
    }

    /// <summary>
    /// When GuideManager says activities should not show, this clears m_firstLogin and stops.
    /// Otherwise it shows the activity menu, which must already exist in MainFunc.m_activityMenu.
    /// </summary>
    private void ShowNotice()
    {
        if (!GuideManager.Instance().isShowActivity())
        {
            GlobalData.m_firstLogin = false;
            return;
        }
        
        MainFunc.m_activityMenu.gameObject.SetActive(true);
    }


    /// <summary>
    /// On the main screen the back button goes to control(); a menu goes back through its own
    /// MAINMENUBACK, or through MainFunc.back() when it does not listen.
    /// </summary>
    private void OnBack()
    {
        if (MainFunc.m_currentMenu == MainFunc.m_mainMenu)
        {
            vp_TargetEvent.Send(transform, EventName.MAINMENUBACKFROMMAIN);
            return;
        }
        // DontRequireReceiver lets the send go through when the current menu has no MAINMENUBACK
        // handler. The handler may switch menus itself, so the current menu is compared again
        // before MainFunc.back() runs.
        vp_TargetEvent.Send(MainFunc.m_currentMenu.transform, EventName.MAINMENUBACK, vp_TargetEventOptions.DontRequireReceiver);
        if (MainFunc.m_currentMenu != MainFunc.m_mainMenu)
        {
            MainFunc.back();
        }
    }

    // The money activity's entry is shown while the activity runs, its tip while the growth fund has
    // something to do.
    private void RefreshMoneyActivity()
    {
        m_moneyActivityButton.gameObject.SetActive(BuyCallBackManager.m_isOpenMoneyActivity);
        m_moneyActivityTip.SetActive(GrowUpActivity.IsShowTips());
    }

    /// <summary>
    /// Handles MAINMENUBACKFROMMAIN, and only while the main menu is current. An open detail panel
    /// is closed and its slide animations reversed. An open character purchase panel is closed the
    /// same way after EXITEQUIPMODEL is sent. With neither panel open, the settings panel opens.
    /// </summary>
    private void control()
    {
        if(MainFunc.m_currentMenu!=MainFunc.m_mainMenu)
            return;
        if (m_panelInfo.activeSelf)
        {
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.RestButtomAnim();
        }
        else if (m_characterBuyPanel.activeSelf)
        {
            vp_GlobalEvent.Send(EventName.EXITEQUIPMODEL);
            UIReset();
            m_animPos.ResetWeaponAnim();
            m_animPos.RestButtomAnim();
        }
        else
        {
            GoSetting();
        }
    }

    /// <summary>
    /// Returns the main view to its resting layout. The shown character falls back to male when
    /// role 2 is not owned, and otherwise matches the saved role. The panels close, the buttons
    /// that ShowCharacterBuy or ShowPlayerDetail hid come back, and the back button takes the main
    /// sprite. Setting Character to true also reapplies the ad button's visibility.
    /// </summary>
    private void UIReset()
    {
        if (!SaveManager.Instance.HaveRole(2))
        {
            vp_GlobalEvent<GameDefine.CHARACTER>.Send(EventName.CHANG_CHARACTER, GameDefine.CHARACTER.C_Male);
        }
        else
        {
            SwitchRole();
        }
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID",0);
        m_panelInfo.SetActive(false);
        m_characterBuyPanel.SetActive(false);
        m_UIPlayerButton.interactable = false;
        DetailButtonObject.SetActive(true);
        m_characterSwitchButton.gameObject.SetActive(true);
        turnTableButton.gameObject.SetActive(true);
        Character = true;
        // The QQ button comes back only while that activity is open.
        if(GlobalData.m_qqActivityIsOpen)
            m_qqButton.gameObject.SetActive(true);
        (m_droneButton.transform as RectTransform).anchoredPosition = new Vector2(-258f, -166f);
        m_droneButton.gameObject.SetActive(true);

        m_PanelBtm.SetActive(true);
        m_btnBack.image.sprite = m_sprite[5];
        m_btnBack.image.SetNativeSize();
    }
    /// <summary>
    /// Shows the attendance tip while today's attendance is not yet done. It also handles
    /// ATTENDMONTHDAY.
    /// </summary>
    private void AttendMonthHand()
    {
        if (SaveManager.Instance.IsAttToday())
        {
            m_presentAttendPoint.gameObject.SetActive(false);
        }
        else
        {
            m_presentAttendPoint.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Runs each time the menu is shown. Button listeners and a second set of event handlers are
    /// added here and removed in OnDisable, so each enable starts with a clean set of listeners.
    /// Without that pairing, each re-enable would add another copy of every click handler.
    /// </summary>
    void OnEnable()
    {
        Debug.Log("+++ MainUiControl.OnEnable");
        {
            AdVedioCallBack.Instance.ShowDelayFullScreen("10");
            // Invoke calls HideFakeLoading by name 0.6 seconds later, which hides the video icon.
            Invoke("HideFakeLoading", 0.6f);
            AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.getGun);
        }
        // The Valentine button starts hidden. The time reply that LoadValuentineConfig requests
        // shows it when that time falls inside the active period.
        m_btnValentine.gameObject.SetActive(false);
        LoadValuentineConfig();
        AttendMonthHand();
        showHand001();

        m_newPlayerGiftGo.SetActive(false);
        m_panelInfo.SetActive(false);
        // Sent by string name with state 0, the same reset that UIReset sends.
        vp_GlobalEvent<int>.Send("ChangeUIPlayerStateByID",0);
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Register(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        // Unity's bool check on an object is false for a destroyed one, so the effect is hidden
        // only if it still exists.
        if (MainFunc.m_effectMainButton)
        {
            MainFunc.m_effectMainButton.SetActive(false);
        }
        RefreshPresentButtons();
        m_CheapGiftButton.onClick.AddListener(() =>
        {
            ShowCheapGift();
        });

        newYearButton.onClick.AddListener(() =>
        {
            ShowFQGift();
        });

        gunGodButton.onClick.AddListener(() =>
        {
            ShowLQGift();
        });

        cheapButton.onClick.AddListener(() =>
        {
            GotoShopCheap();
        });

        turnTableButton.onClick.AddListener(() =>
        {
            ShowTurnCanvas();
        });

        m_droneButton.onClick.AddListener(() =>
        {
            ShowDroneCanvas();
        });

        m_CatDogBigFight.onClick.AddListener(()=>{ShowCatDog();});
        m_moneyActivityButton.onClick.AddListener(MoneyActivityChange.OpenMoneyActivity);
        


        m_collectionActButton.gameObject.SetActive(false);
        // Visible only while the turn activity flag is set; OnGetTurnActConfig updates that flag.
        m_turnActButton.gameObject.SetActive(GlobalData.m_turnActivityIsOpen);
        m_turnActButton.onClick.AddListener(() =>
        {
            ShowTurnActCanvas();
        });

        // Hidden once the player has made the exchange, even while the activity is open.
        m_qqButton.gameObject.SetActive(GlobalData.m_qqActivityIsOpen && !SaveManager.Instance.IsQQExchanged());
        m_qqButton.onClick.AddListener(() =>
        {
            ShowQQ();
        });

        m_tenStarButton.onClick.AddListener(() =>
        {
            BuyTenStar();
        });

        signInCenterButton.onClick.AddListener(() =>
        {
            OpenNewSignInCenter();
        });

        m_newPlayerGiftButton.onClick.AddListener(() =>
        {
            return;
        });

        m_characterSwitchButton.onClick.AddListener(() =>
        {
            ChangeCharacter();
        });

        m_btnValentine.onClick.AddListener(OpenValentineActive);
        // Shown while GetSameGun(1112) reports fewer than one. OnPayCallBack and CloseDrone3Button
        // hide it later.
        m_tenStarButton.gameObject.SetActive(GunDataManager.Instance.GetSameGun(1112) < 1);
        m_googleADButton.onClick.AddListener(GoogleADButton);
        m_facebookButton.onClick.AddListener(doFacebookShare);
        m_freeGiftButton.onClick.AddListener(getFreeGift);
        m_FirstGiftButton.onClick.AddListener(getFirstGift);
        // Shown while GetSameGun(1302) reports fewer than one. HIDE_FREE_GIFT hides it through
        // HideFreeGift.
        m_freeGiftButton.gameObject.SetActive(GunDataManager.Instance.GetSameGun(1302) < 1);
        CheckWeapon();
        // Activities are opened and their task states rebuilt before the tip check below reads
        // m_openActList.
        UDActMgr.Instance.OpenAct();
        UDActMgr.Instance.InitTaskState();
        UDActMgr.Instance.RefreshTaskState();
        // The activity tip turns on if any open activity has a finished task. It is never turned
        // off here, so a tip set earlier stays on. With no open activities, the tip shows on first
        // login instead.
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count;i++ )
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    m_actTipGo.SetActive(true);
                }
            }
        }
        else if (GlobalData.m_firstLogin)
        {
            m_actTipGo.SetActive(true);
        }

        // The server address and UID are shown only in the editor or in debug builds, and the UID
        // line also needs a non-zero UID.
        if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
        {
            m_serverText.gameObject.SetActive(true);
            m_serverText.text = "IP: " + ServerAdress.AllAddress;
            if (SaveManager.Instance.GetUID() != 0)
            {
                m_uidText.gameObject.SetActive(true);
                m_uidText.text = "UID: " + SaveManager.Instance.GetUID().ToString();
            }
        }
        else
        {
            m_serverText.gameObject.SetActive(false);
            m_uidText.gameObject.SetActive(false);
        }

        LoadDroneModel();

        vp_GlobalEvent<int>.Register(EventName.SHOW_UPDATE, ShowUpdateBoard);
        vp_GlobalEvent.Register(EventName.CHECK_VERSION_UPDATE, CheckVersionUpdate);
        vp_TargetEvent.Register(transform, EventName.CLOSE_QQ, CloseQQButton);
        vp_TargetEvent.Register(transform, EventName.LOAD_DRONE, LoadDroneModel);
        vp_TargetEvent.Register(transform, EventName.CLOSE_MAIN_DRONE, CloseDrone3Button);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);

        // WaitGoogleAD reapplies ad visibility every 300 seconds. If m_ADTime is still false, a
        // new full 300-second WaitNextAD cooldown starts.
        StartCoroutine(WaitGoogleAD());
        if (!m_ADTime)
        {
            StartCoroutine(WaitNextAD());
        }
        vp_GlobalEvent<int>.Register(EventName.CUSTOM_CONFIRM, showGoogleAD);
        RefreshFirst();
    }

    /// <summary>
    /// Mirrors OnEnable by unregistering its handlers. RemoveAllListeners drops every runtime click
    /// listener on each button wired there, including any added from elsewhere.
    /// </summary>
    void OnDisable()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SHOW_UPDATE, ShowUpdateBoard);
        vp_GlobalEvent.Unregister(EventName.CHECK_VERSION_UPDATE, CheckVersionUpdate);
        vp_TargetEvent.Unregister(transform, EventName.CLOSE_QQ, CloseQQButton);
        vp_TargetEvent.Unregister(transform, EventName.LOAD_DRONE, LoadDroneModel);
        vp_TargetEvent.Unregister(transform, EventName.CLOSE_MAIN_DRONE, CloseDrone3Button);
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACKFROMMAIN, control);
        vp_GlobalEvent.Unregister(EventName.PLAYERDATACHANGE, RefreshPresentButtons);
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);

        m_CheapGiftButton.onClick.RemoveAllListeners();
        newYearButton.onClick.RemoveAllListeners();
        cheapButton.onClick.RemoveAllListeners();
        gunGodButton.onClick.RemoveAllListeners();
        turnTableButton.onClick.RemoveAllListeners();
        m_collectionActButton.onClick.RemoveAllListeners();
        signInCenterButton.onClick.RemoveAllListeners();
        m_characterSwitchButton.onClick.RemoveAllListeners();
        m_newPlayerGiftButton.onClick.RemoveAllListeners();
        m_droneButton.onClick.RemoveAllListeners();
        m_qqButton.onClick.RemoveAllListeners();
        m_btnValentine.onClick.RemoveAllListeners();
        m_turnActButton.onClick.RemoveAllListeners();
        m_tenStarButton.onClick.RemoveAllListeners();
        m_CatDogBigFight.onClick.RemoveAllListeners();
        m_moneyActivityButton.onClick.RemoveAllListeners();
        m_googleADButton.onClick.RemoveAllListeners();
        m_facebookButton.onClick.RemoveAllListeners();
        m_freeGiftButton.onClick.RemoveAllListeners();
        m_FirstGiftButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<int>.Unregister(EventName.CUSTOM_CONFIRM, showGoogleAD);
        StopCoroutine("WaitGoogleAD");
    }

    /// <summary>
    /// Unregisters the handlers added in Awake. Two callbacks are wrapped in new delegates here,
    /// and C# delegate equality compares the target and the method, so a new wrapper equals the one
    /// that was registered.
    /// </summary>
    void OnDestroy()
    {
        vp_GlobalEvent<bool>.Unregister(EventName.UPDATE_BACK_HAND, setBackHand);
        vp_GlobalEvent<int>.Unregister(EventName.CHANGEBUTTONTOBACK, changeButtonBack);
        vp_GlobalEvent.Unregister(EventName.CHANGE_SIGN_TIPS, new vp_GlobalCallback(setSignInTipState));
        vp_GlobalEvent.Unregister(EventName.UPDATE_SIGNIN_IMG,new vp_GlobalCallback(updateSignInImage));
        vp_GlobalEvent<bool>.Unregister(EventName.SET_HAND, setShowHand);
        vp_GlobalEvent.Unregister(EventName.CHANGE_DIAMOND, RefreshFirst);
        vp_GlobalEvent.Unregister(EventName.ATTENDMONTHDAY, AttendMonthHand);
        vp_GlobalEvent.Unregister(EventName.HIDE_FREE_GIFT, HideFreeGift);
        vp_GlobalEvent.Unregister(EventName.OPEN_MONEY_ACTIVITY, RefreshMoneyActivity);
        vp_GlobalEvent.Unregister(EventName.CHANGE_MONEY_ACTIVITY_TIPS, RefreshMoneyActivity);
    }

    /// <summary>
    /// Passed to PlayButtomAnim as its callback. It sets the info panel's x to its own width and
    /// tweens it to the origin over 0.33 seconds, so the panel slides in from the right. It then
    /// refreshes PlayerDetail if that component is present, hides the bottom bar and enables the
    /// player button.
    /// </summary>
    void OnShowPlayerDetail()
    {
        m_panelInfo.SetActive(true);
        RectTransform rect = m_panelInfo.transform as RectTransform;
        rect.anchoredPosition3D = new Vector3(rect.sizeDelta.x, rect.anchoredPosition3D.y, rect.anchoredPosition3D.z);
        rect.DOAnchorPos3D(Vector3.zero, 0.33f, false);
        PlayerDetail panel = m_panelInfo.GetComponent<PlayerDetail>();
        if (panel != null)
        {
            panel.UpdateUI();
        }
        m_PanelBtm.SetActive(false);
        m_UIPlayerButton.interactable = true;
    }

    /// <summary>
    /// First step of opening the detail view. It refreshes equipment and player state, hides the
    /// detail and character switch buttons, and starts both animations, leaving the panel itself to
    /// OnShowPlayerDetail. Sprite 4 on the back button means the next press closes the panel
    /// through control().
    /// </summary>
    public void ShowPlayerDetail()
    {
        vp_GlobalEvent.Send(EventName.WEAPONEQUIPCHANGE);
        vp_GlobalEvent.Send("ChangeUIPlayerState");
        PlayerDataManager.GetInstance().initPlayerData();

        DetailButtonObject.SetActive(false);

        m_characterSwitchButton.gameObject.SetActive(false);

        m_animPos.PlayWeaponAnim();

        m_animPos.PlayButtomAnim(OnShowPlayerDetail);

        m_btnBack.image.sprite = m_sprite[4];
        m_btnBack.image.SetNativeSize();

        (m_droneButton.transform as RectTransform).anchoredPosition = new Vector2(-420f, -166f);
    }

    /// <summary>
    /// Acts only when VIP is owned: it swaps the icon to m_sprite[3], hides the flowing effect,
    /// shows the gold effect and clears the red point. Without VIP nothing changes, so it never
    /// reverts an earlier swap.
    /// </summary>
    public void ChangeVipImage()
    {
        if (VipManage.GetInstance().GetIsBuyVip())
        {
            m_vipObject.transform.Find("Image").GetComponent<Image>().sprite = m_sprite[3];
            m_vipObject.transform.Find("Image").GetComponent<Image>().SetNativeSize();
            m_vipEffect.SetActive(false);
            if(!m_vipGoldEffect.activeSelf)
            {
                m_vipGoldEffect.SetActive(true);
            }

            m_vipRedPoint.gameObject.SetActive(false);

        }

    }

	/// <summary>
	/// Handles PLAYERDATACHANGE and also runs in OnEnable. It recomputes the VIP look, the mission
	/// red point, the owned-present flags, the two gift buttons and each upgrade red point.
	/// haveArr[1] needs both purchases, so owning only one of them counts as not owned.
	/// </summary>
	public void RefreshPresentButtons()
    {
        ChangeVipImage();
        RefreshRedPoint();
        haveArr = new bool[4];
        haveArr[0] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);
        haveArr[1] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre) &&
                     BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre);
        haveArr[2] = BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);
        BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_CheapGift);
        // Each of these two gift buttons stays visible until its gift is bought.
        newYearButton.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_FQGift));
        gunGodButton.gameObject.SetActive(!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_LQGift));
        CheckEquip();
        CheckWeapon();
        CheckBaseUpgrade();
        if (UDActMgr.Instance.m_openActList != null && UDActMgr.Instance.m_openActList.Count > 0)
        {
            for (int i = 0; i < UDActMgr.Instance.m_openActList.Count; i++)
            {
                if (UDActMgr.CheckActTask(UDActMgr.Instance.m_openActList[i].m_mode, UDActMgr.Instance.m_openActList[i]))
                {
                    m_actTipGo.SetActive(true);
                }
            }
        }
    }

    void RefreshRedPoint()
    {
        // The red point shows while any mission is finished but its reward not yet taken; e_null
        // is the mission type passed to the check.
        if(MissionManager.Instance.IsAnyMissionCompleteNotGetByType(MissionDataManager.EN_MissionType.e_null))
        {
            m_redPoint.SetActive(true);
        }
        else
        {
            m_redPoint.SetActive(false);
        }
    }

    public void BuyVip()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT;
        AudioMusicManager.PlayEffectByID("UI_button");
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_Vip, true);
    }

    /// <summary>
    /// On first use the activity menu is created through MainSceneControl and kept in
    /// MainFunc.m_activityMenu; later calls reactivate that instance. The tip is cleared in both
    /// cases.
    /// </summary>
    public void OpenActCenter()
    {
        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(619));
        AudioMusicManager.PlayEffectByID("UI_button");
        if(m_actTipGo!=null)
            m_actTipGo.SetActive(false);
        if(MainFunc.m_activityMenu==null)
        {
            MainFunc.m_activityMenu = MainSceneControl.Instance.InstantiateActivity();
        }else{
            MainFunc.m_activityMenu.SetActive(true);
        }
    }

    /// <summary>
    /// preId counts only presents not yet owned, in haveArr order. Example: with haveArr {true,
    /// false, false, false}, ShowPresent(0) skips index 0 and opens e_OldMan for index 1, and
    /// ShowPresent(1) opens e_BestGod for index 2. A match on index 3 opens nothing, and a preId
    /// beyond the last unowned entry does nothing.
    /// </summary>
    public void ShowPresent(int preId)
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        int count = 0;
        for (int i = 0; i < 4; i++)
        {
            if (!haveArr[i])
            {
                if (count == preId)
                {
                    switch (i)
                    {
                        case 0:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewBie, true);
                            break;
                        case 1:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_OldMan, true);
                            break;
                        case 2:
                            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_BestGod, true);
                            break;
                    }
                    return;
                }
                else
                {
                    count++;
                }
            }
        }
    }

    /// <summary>
    /// Plays the click sound and shows the get-gun icon; ShowLQGift does the same.
    /// </summary>
    void ShowFQGift()
    {
        AdVedioCallBack.Instance.ShowGetGunIcon();
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    void ShowLQGift()
    {
        AdVedioCallBack.Instance.ShowGetGunIcon();
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    void ShowTurnCanvas()
    {
        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(620));
        MainFunc.GotoTurn();
    }

    public void ShowCheapGift()
    {
        Debug.Log("+++ MainUiControl.ShowCheapGift");
    }

    /// <summary>
    /// Shows the online tip with its ready text as soon as any reward slot has state 2, and resets
    /// the countdown value. Otherwise the tip stays hidden.
    /// </summary>
    public void OnlineInit()
    {
        m_onlineTipGo.SetActive(false);
        m_timeValue = 0;
        for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
        {
            if (SaveManager.Instance.OnlineStates[i] == 2)
            {
                m_onlineTipGo.SetActive(true);
                m_onlineTimeText.text = ChooseTextHandle.getFontContent(527);
                return;
            }
        }
    }

    public void GotoOnlineInfo()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.RecordFightButton(ChooseTextHandle.getFontContent(621));
        m_onlineGo.SetActive(true);
    }

    /// <summary>
    /// Static, so every instance shares this interval timer and it keeps its value between them.
    /// </summary>
    public static float m_beginTime = 0.0f;
    /// <summary>
    /// Adds frame time and acts once the total passes m_intervalTime. A slot in state 2 stops the
    /// refresh, and the first slot in state 1 shows its remaining seconds as mm:ss. Example: a
    /// condition of 300 with OnlineTime 175 leaves 125 seconds, shown as 02:05. With no slot in
    /// state 1 or 2, the timer object is hidden.
    /// </summary>
    public void UpdateTime()
    {
        m_beginTime += Time.deltaTime;
        if (m_beginTime > m_intervalTime)
        {
            m_beginTime = 0;
            if (m_onlineTipGo.activeSelf) return;
            bool haveTimeState = false;
            for (int i = 0; i < SaveManager.Instance.OnlineStates.Length; i++)
            {
                if (SaveManager.Instance.OnlineStates[i] == 2)
                {
                    return;
                }
                if (SaveManager.Instance.OnlineStates[i] == 1)
                {
                    m_timeValue = SaveManager.Instance.m_onlineCondition[i] - SaveManager.Instance.OnlineTime;
                    m_onlineTimeText.text = string.Format("{0}:{1}", ((int)(m_timeValue / 60)).ToString("00"), (m_timeValue % 60).ToString("00"));
                    return;
                }
            }
            if (!haveTimeState)
            {
                m_timeGo.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Red point on the equip tab, found in Awake.
    /// </summary>
    private GameObject m_equipRed;

    public void CheckEquip()
    {
        if (EquipDataManager.Instance.EquipCanUpgrade())
        {
            m_equipRed.SetActive(true);
        }
        else
        {
            m_equipRed.SetActive(false);
        }
    }
    private GameObject m_weaponRed;

    /// <summary>
    /// Starts hidden and turns on if any of the WEAPON_TYPE_NUM weapon types can be upgraded. The
    /// loop keeps going after a match, which does not change the result.
    /// </summary>
    public void CheckWeapon()
    {
        m_weaponRed.SetActive(false);
        for (int i = 0; i < WeaponDataManager.WEAPON_TYPE_NUM; i++)
        {
            if (WeaponDataManager.instance.IsWeaponTypeUp(i))
            {
                m_weaponRed.SetActive(true);
            }
        }
    }

    void ShowLabourDayContent()
    {
    }

    void GotoShopCheap()
    {
        MainFunc.gotoShop(GameDefine.EN_GoodType.GoodCheap);
    }
    /// <summary>
    /// Cached sign-in center instance created by OpenNewSignInCenter.
    /// </summary>
    private GameObject signInGo;

    public void updateSignInImage()
    {
    }

    public void setSignInTipState()
    {
    }

    public void setBackHand(bool isShow)
    {
        m_backHand.SetActive(isShow);
    }

    public void CheckBaseUpgrade()
    {
        // The upgrade icon shows only when the saved notice value is exactly 1.
        m_baseUpgradeIcon.SetActive(SaveManager.Instance.GetNotice() == 1);
    }

    /// <summary>
    /// Loads and instantiates the sign-in center prefab once, with no parent and unit scale, and
    /// caches it in signInGo. Later calls only reactivate that instance.
    /// </summary>
    public void OpenNewSignInCenter()
    {
        if (signInGo == null)
        {
            UnityEngine.Object obj = Resources.Load("PreLoadUI/SignInCenter");
            signInGo = UnityEngine.Object.Instantiate(obj) as GameObject;
            signInGo.transform.localScale = Vector3.one;
        }
        if (!signInGo.activeInHierarchy)
        {
            signInGo.SetActive(true);
        }
    }

    /// <summary>
    /// Finds the id of the lucky_reset row whose version equals the last run's version, keeping the
    /// last such row if several match. It then applies the clear flags of every row with a larger
    /// id. Example: with rows 1, 2 and 3 and the old version on row 1, rows 2 and 3 are applied. If
    /// no row matches, _id stays int.MaxValue and nothing is cleared.
    /// </summary>
    private void TryClearTurnData()
    {
        int _id = int.MaxValue;
        for( int i = 0; i < lucky_reset.Instance().num(); i++ )
        {
            if (lucky_reset.Instance().get(i, "version").Equals(GlobalData.m_lastversion))
            {
                _id = lucky_reset.Instance().getInt(i, "id");
            }
        }
        for (int i = 0; i < lucky_reset.Instance().num(); i++)
		{
            int  _key = lucky_reset.Instance().getInt(i,"id");
            if( _id < _key )
            {
                int cleargold = lucky_reset.Instance().getInt(i, "cleargold");
                int cleardiamond = lucky_reset.Instance().getInt(i, "cleardiamond");
                int clearsign = lucky_reset.Instance().getInt(i,"clearsign");
                // ResetLuckValue(2) goes with the gold flag and ResetLuckValue(1) with the diamond
                // flag.
                if (cleargold == 1)
                {
                    SaveManager.Instance.ResetLuckValue(2);
                }
                if (cleardiamond == 1)
                {
                    SaveManager.Instance.ResetLuckValue(1);
                }
                if (clearsign == 1)
                {
                    SaveManager.Instance.ClearSignInDate();
                }
            }
		}
    }

    /// <summary>
    /// NoticeBoardList is cleared first and read at index i right after the i-th ShowPopUI, so each
    /// popup call must add one entry. Only the first board stays visible; the rest are hidden until
    /// ShowUpdateBoard reopens them by index. Each board receives its notice and a one-based
    /// number. Setting m_inGame stops Start from popping them again.
    /// </summary>
    private void PopUpdateBoard()
    {
        NoticeBoardData.Instance.NoticeBoardList.Clear();
        if (NoticeBoardData.Instance.NoticeList.Count > 0)
        {
            for (int i = 0; i < NoticeBoardData.Instance.NoticeList.Count; i++)
            {
                PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NoticeBoard, true);
                if (i != 0)
                {
                    (NoticeBoardData.Instance.NoticeBoardList[i].parent).gameObject.SetActive(false);
                }
                vp_TargetEvent<NoticeBoardData.NoticeData, int>.Send(NoticeBoardData.Instance.NoticeBoardList[i], EventName.UPDATE_NOTICE, NoticeBoardData.Instance.NoticeList[i], i + 1, vp_TargetEventOptions.DontRequireReceiver);
            }
        }
        GlobalData.m_inGame = true;
    }

    /// <summary>
    /// Handles SHOW_UPDATE by reactivating the parent of board _num, one of those PopUpdateBoard
    /// hid. _num must be a valid index into NoticeBoardList.
    /// </summary>
    private void ShowUpdateBoard(int _num)
    {
        (NoticeBoardData.Instance.NoticeBoardList[_num].parent).gameObject.SetActive(true);
    }

    /// <summary>
    /// Runs the same version check as Start, plus the update panel. The panel shows when the
    /// announcement table has a Description for the new version other than "-1", with each '&amp;'
    /// turned into a line break.
    /// </summary>
    private void CheckVersionUpdate()
    {
        if (GlobalData.m_lastversion != FunctionSwitch.VERSION && !GlobalData.m_isNewPlayer)
        {
            TryClearTurnData();
            GlobalData.m_lastversion = FunctionSwitch.VERSION;
            if (announcement.Instance().getById(FunctionSwitch.VERSION, "Description") != "-1")
            {
                m_updateInfoText.text = announcement.Instance().getById(FunctionSwitch.VERSION, "Description").Replace("&", "\n");
                m_updateInfoObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Switches between role 1 and the other role. From role 1 it switches to female only if role 2
    /// is owned, and otherwise opens the purchase view. From any other role it goes back to male.
    /// The role is saved before SwitchRole reads it, so the icon matches. After a purchase,
    /// OnPayCallBack calls this again and now finds role 2 owned.
    /// </summary>
    private void ChangeCharacter()
    {
        if (SaveManager.Instance.LoadRole() == 1)
        {
            if (SaveManager.Instance.HaveRole(2))
            {
                vp_GlobalEvent<GameDefine.CHARACTER>.Send(EventName.CHANG_CHARACTER, GameDefine.CHARACTER.C_FEMALE);
                SaveManager.Instance.SaveRole(2);
                SwitchRole();
            }
            else
            {
                ShowCharacterBuy();
            }
        }
        else
        {
            vp_GlobalEvent<GameDefine.CHARACTER>.Send(EventName.CHANG_CHARACTER, GameDefine.CHARACTER.C_Male);
            SaveManager.Instance.SaveRole(1);
            SwitchRole();
        }
    }

    /// <summary>
    /// Previews the female character and clears the main view for the purchase panel. The switch,
    /// turntable and drone buttons hide, Character false hides the ad button, and the collection
    /// and QQ buttons hide if shown. The panel appears in OnShowCharacterBuy, and sprite 4 sends
    /// the next back press through control().
    /// </summary>
    public void ShowCharacterBuy()
    {
        vp_GlobalEvent<GameDefine.CHARACTER>.Send(EventName.CHANG_CHARACTER, GameDefine.CHARACTER.C_FEMALE);
        m_characterSwitchButton.gameObject.SetActive(false);
        turnTableButton.gameObject.SetActive(false);
        m_droneButton.gameObject.SetActive(false);
        Character = false;
        if (m_collectionActButton.gameObject.activeInHierarchy)
        {
            m_collectionActButton.gameObject.SetActive(false);
        }
        if (m_qqButton.gameObject.activeInHierarchy)
        {
            m_qqButton.gameObject.SetActive(false);
        }

        m_animPos.PlayWeaponAnim();
        m_animPos.PlayButtomAnim(OnShowCharacterBuy);

        m_btnBack.image.sprite = m_sprite[4];
        m_btnBack.image.SetNativeSize();
    }

    /// <summary>
    /// Fills the info board from hero row "302", turning each '&amp;' into a line break. It slides
    /// the info panel's RectTransform in as OnShowPlayerDetail does, shows the purchase panel and
    /// sends GOTOEQUIPUIMODEL; control() sends EXITEQUIPMODEL when closing it.
    /// </summary>
    void OnShowCharacterBuy()
    {
        m_characterName.text = hero.Instance().getById("302", "hero_name");
        m_characterIntro.text = hero.Instance().getById("302", "hero_describe");
        m_characterAttribute.text = hero.Instance().getById("302", "hero_extra").Replace("&", "\n");

        m_characterBuyPanel.SetActive(true);
        RectTransform rect = m_panelInfo.transform as RectTransform;
        rect.anchoredPosition3D = new Vector3(rect.sizeDelta.x, rect.anchoredPosition3D.y, rect.anchoredPosition3D.z);
        rect.DOAnchorPos3D(Vector3.zero, 0.33f, false);
        m_PanelBtm.SetActive(false);
        m_UIPlayerButton.interactable = true;

        vp_GlobalEvent.Send(EventName.GOTOEQUIPUIMODEL);
    }

    /// <summary>
    /// Role 1 shows the male effect and icon; any other saved role shows the female ones.
    /// </summary>
    private void SwitchRole()
    {
        if (SaveManager.Instance.LoadRole() == 1)
        {
            m_ef_male.SetActive(true);
            m_ef_female.SetActive(false);
            m_characterIcon.sprite = IconManager.Instance.GetSpriteByImgName("TextImage/main_maleIcon");
        }
        else
        {
            m_ef_male.SetActive(false);
            m_ef_female.SetActive(true);
            m_characterIcon.sprite = IconManager.Instance.GetSpriteByImgName("TextImage/main_femaleIcon");
        }
        m_characterIcon.SetNativeSize();
    }

    /// <summary>
    /// The current drone model under the drone button; LoadDroneModel destroys and replaces it.
    /// </summary>
    private GameObject m_drone;

    private void ShowDroneCanvas()
    {
        MainFunc.GotoDrone();
        // Also tells the guide system, through string event and argument names, that DroneButton
        // was clicked.
        vp_GlobalEvent<string, string>.Send("GuideSystemEventName", "ClickButton", "DroneButton");
    }

    /// <summary>
    /// Destroys any previous model first. A saved drone of 0 falls back to id "101". The prefab
    /// path comes from the uac_prefab column and is loaded under actor/player/. The model is
    /// parented to the drone button with a fixed offset, rotation and a scale of 250. LOAD_DRONE
    /// reloads it.
    /// </summary>
    private void LoadDroneModel()
    {
        if(m_drone != null)
        {
            Destroy(m_drone);
            m_drone = null;
        }
        string drone = SaveManager.Instance.CurDrone() == 0 ? "101" : SaveManager.Instance.CurDrone().ToString();
        string path = uac.Instance().getById(drone, "uac_prefab");
        GameObject _obj = Resources.Load("actor/player/" + path) as GameObject;
        if (_obj != null)
        {
            m_drone = Instantiate(_obj) as GameObject;
            m_drone.transform.SetParent(m_droneButton.transform);
            m_drone.transform.localPosition = new Vector3(-72, 0, 1000);
            m_drone.transform.localEulerAngles = new Vector3(25, 205, 6);
            m_drone.transform.localScale = new Vector3(250, 250, 250);
        }
        else
        {
            Debug.Log("Obj is null !");
        }
    }

    /// <summary>
    /// Asks the server for the collection activity state; OnGetCollectionConfig handles the reply.
    /// </summary>
    private void ShowCollectionActivity()
    {
        DataReportManager.instance.RecordButton(ChooseTextHandle.getFontContent(622));
        NetUtil.Instance.GetActivityState( OnGetCollectionConfig,1,2,true );
    }

    /// <summary>
    /// State 1 marks the activity open. In the editor or debug builds the popup then opens whatever
    /// the player's progress; otherwise it needs level 10 of mode group 1, or a dialog shows text
    /// 408. States 2 and 3 show text 623 and state 4 shows 624. A failed decode or non-zero status
    /// shows 452, and any other state changes nothing.
    /// </summary>
    private void OnGetCollectionConfig(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes _res = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (_res != null && _res.status == 0)
        {
            switch (_res.collect_info.state)
            {
                case 1:
                    //活动正常进行中
                    CollectionManager.Instance.NewActJudge(_res);
                    GlobalData.m_collectionActivityIsOpen = true;
                    if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Debug.isDebugBuild)
                    {
                        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                        // The popup opens first, then the info is stored, and only then is
                        // REFRESH_COLLECTION_ACT sent, so handlers that read CollectionManager see
                        // the new data.
                        CollectionManager.Instance.CollectActivityInfo = _res.collect_info;
                        vp_GlobalEvent<CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, _res.collect_info);
                        return;
                    }
                    if (SaveManager.Instance.ModeGroup[1].GetlevelIsUnlock(10))
                    {
                        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CollectionActivity, true);
                        CollectionManager.Instance.CollectActivityInfo = _res.collect_info;
                        vp_GlobalEvent<CollectActiveInfo>.Send(EventName.REFRESH_COLLECTION_ACT, _res.collect_info);
                    }
                    else
                    {
                        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(408), false, 0, null);
                    }
                    break;
                case 2:
                    GlobalData.m_collectionActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(623), false, 0, null);
                    break;
                case 3:
                    GlobalData.m_collectionActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(623), false, 0, null);
                    break;
                case 4:
                    GlobalData.m_collectionActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,ChooseTextHandle.getFontContent(624), false, 0, null);
                    break;
            }

        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,ChooseTextHandle.getFontContent(452), false, 0, null);
        }
    }

    private void ShowTurnActCanvas()
    {
        DataReportManager.instance.RecordButton(ChooseTextHandle.getFontContent(625));
        NetUtil.Instance.GetActivityState(OnGetTurnActConfig, 2, 2, true);
    }

    /// <summary>
    /// On state 1 it builds TURN_ACT with start and end dates formatted yyyy/MM/dd from the reply's
    /// timestamps. A new activity id saves that id and sets item 7002's count to 0, so progress
    /// does not carry over. The turn canvas is opened before REFRESH_TURN_ACT is sent, because the
    /// send targets MainFunc.m_turnActCanvas.
    /// </summary>
    private void OnGetTurnActConfig(uint _cmd, byte[] _content)
    {
        GetActiveInfoRes _res = PackCodec.Deserialize<GetActiveInfoRes>(_content);
        if (_res != null && _res.status == 0)
        {
            switch (_res.turntable_info.state)
            {
                case 1:
                    GameDefine.TURN_ACT = new UDAct
                    {
                        m_status = _res.turntable_info.state,
                        m_beginTime = HttpUtility.StrToDateTime(_res.turntable_info.start_time_stamp.ToString()).ToString("yyyy/MM/dd"),
                        m_endTime = HttpUtility.StrToDateTime(_res.turntable_info.end_time_stamp.ToString()).ToString("yyyy/MM/dd"),
                    };
                    if (SaveManager.Instance.GetTurnActID() != _res.newest_active_id)
                    {
                        SaveManager.Instance.SaveTurnActID(_res.newest_active_id);
                        ItemManager.instance.SetItemNum(7002, 0);
                    }
                    GlobalData.m_turnActivityIsOpen = true;
                    TurnActManager.Instance.TurnActivityInfo = _res.turntable_info;
                    MainFunc.GotoTurnAct();
                    vp_TargetEvent<TurntableActiveInfo>.Send(MainFunc.m_turnActCanvas.transform, EventName.REFRESH_TURN_ACT, _res.turntable_info, vp_TargetEventOptions.DontRequireReceiver);
                    break;
                case 2:
                    GlobalData.m_turnActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(623), false, 0, null);
                    break;
                case 3:
                    GlobalData.m_turnActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(623), false, 0, null);
                    break;
                case 4:
                    GlobalData.m_turnActivityIsOpen = false;
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,ChooseTextHandle.getFontContent(624), false, 0, null);
                    break;
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog,ChooseTextHandle.getFontContent(452), false, 0, null);
        }
    }

    private void OpenValentineActive()
    {
        ValentineMgr.Instance.ShowUI();
    }

    private void LoadValuentineConfig()
    {
        // Requests the current time; SignIn receives the reply.
        HttpUtility.Instance.HttpRequestTime(3, false,false,SignIn);
    }

    /// <summary>
    /// Shows the Valentine button when the returned time string, converted by StrToDateTime, passes
    /// GameDefine.CheckActive. A null reply leaves the button hidden.
    /// </summary>
    void SignIn(object obj)
    {
        if (obj != null)
        {
            if (GameDefine.CheckActive(HttpUtility.StrToDateTime((string)obj)))
                m_btnValentine.gameObject.SetActive(true);
        }
    }

    private void ShowQQ()
    {
        GetQQConfig();
    }

    void GetQQConfig()
    {
        // Command 100062 with an empty QueryQQActiveReq; the reply goes to OnGetQQConfig.
        uint _cmd = 100062u;
        QueryQQActiveReq _req = new QueryQQActiveReq();
        HttpUtility.Instance.HttpRequest(2, false, true, _cmd, _req, OnGetQQConfig);
    }

    /// <summary>
    /// Only state 0 opens the QQ board. The server's current timestamp is saved only when no time
    /// is stored yet, so later opens keep the first value. Other states do nothing, and a failed
    /// decode or non-zero status shows text 452.
    /// </summary>
    void OnGetQQConfig(UInt32 _cmd, byte[] _content)
    {
        QueryQQActiveRes _res = PackCodec.Deserialize<QueryQQActiveRes>(_content);
        if (_res != null && _res.status == 0)
        {
            switch (_res.state)
            {
                case 0:
                    //活动正常进行中
                    GlobalData.m_qqActivityIsOpen = true;
                    if (string.IsNullOrEmpty(SaveManager.Instance.GetQQtTime()))
                    {
                        SaveManager.Instance.SaveQQTime(_res.activeinfo.cur_timestamp.ToString());
                    }
                    PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_QQBoard, true);
                    vp_GlobalEvent<QQActiveInfo>.Send(EventName.REFRESH_QQ, _res.activeinfo);
                    break;
            }
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(452), false, 0, null);
        }
    }

    private void CloseQQButton()
    {
        m_qqButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Handles CLOSE_MAIN_DRONE by hiding the ten-star button.
    /// </summary>
    private void CloseDrone3Button()
    {
        m_tenStarButton.gameObject.SetActive(false);
    }

    private void BuyTenStar()
    {
        PushManager.Instance.ShowPoint(BuyManager.EN_KindType.e_TenStarGift, DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT, false);
    }

    /// <summary>
    /// A successful female purchase reruns ChangeCharacter, which now finds role 2 owned and
    /// switches. A successful ten-star purchase hides its button. Other kinds and states are
    /// ignored.
    /// </summary>
    void OnPayCallBack(BuyManager.EN_KindType kindID, EN_PAYSTATE state)
    {
        if (kindID == BuyManager.EN_KindType.e_Female && state == EN_PAYSTATE.e_SUCCESS)
        {
            ChangeCharacter();
        }
        if (kindID == BuyManager.EN_KindType.e_TenStarGift && state == EN_PAYSTATE.e_SUCCESS)
        {
            m_tenStarButton.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Queries points under command 100072 with type 1 and this device's UID; OnGetCatDogConfig
    /// saves them before opening the board.
    /// </summary>
    private void ShowCatDog()
    {
        DataReportManager.instance.RecordButton(ChooseTextHandle.getFontContent(626));
        uint _cmd = 100072u;
        CSQueryPointsReq _req = new CSQueryPointsReq();
        _req.machine_code = FunctionSwitch.UID;
        _req.type = 1;
        HttpUtility.Instance.HttpRequest(2, false, true, _cmd, _req, OnGetCatDogConfig);
    }

    void OnGetCatDogConfig(UInt32 _cmd, byte[] _content)
    {
        CSQueryPointsRes _res = PackCodec.Deserialize<CSQueryPointsRes>(_content);
        if (_res != null && _res.status == 0)
        {
            SaveManager.Instance.SaveCatDogScore(_res.Points);
            PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_CatDogBoard, true);
        }
        else
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(452), false, 0, null);
        }
    }

    private void GoogleADButton()
    {
        // Opens a confirm dialog with id 888. showGoogleAD reacts to CUSTOM_CONFIRM only for that
        // id, so other confirms pass it by. The text shows the same 50 that the reward grants.
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm,ChooseTextHandle.getFontContent(755)+"50"+ChooseTextHandle.getFontContent(758), false, 888,null,IconManager.Instance.GetSpriteByImgName("TextImage/text_bofangship"));
    }
    /// <summary>
    /// Plays the rewarded video and sets a callback right after. The callback grants 50 diamonds,
    /// starts the 300-second cooldown and shows a result dialog with id 889.
    /// </summary>
    void showGoogleAD(int id)
    {
        if(id == 888)
        {
            Adunion4Unity.Instance.ShowVideoAd("24");
            AdVedioCallBack.Instance.SetCallback(()=>   {
                string num = "50";
                GameDefine.ObjectInfo _info = new GameDefine.ObjectInfo();
                _info.objectType = GameDefine.EN_ObjectType.ObjectDiamond;
                _info.objectNum = int.Parse(num);
                AddObjectManager.Instance.AddObjectByObjectInfo(_info, 69);
                StartCoroutine(WaitNextAD());
                PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomConfirm,ChooseTextHandle.getFontContent(757)+num+ChooseTextHandle.getFontContent(758), false, 889,IconManager.Instance.GetSpriteByImgName("z_diamond1"),null,ChooseTextHandle.getFontContent(756));
            });
        }
        
    }

    /// <summary>
    /// ADTime false hides the ad button through its setter. After 300 seconds, ADTime true lets the
    /// button show again if Character is also true.
    /// </summary>
    IEnumerator WaitNextAD()
    {
        ADTime = false;
        yield return new WaitForSeconds(300);
        ADTime = true;
        StopCoroutine("WaitNextAD");
    }

    /// <summary>
    /// Loops for as long as the coroutine runs, reapplying the ad button's visibility every 300
    /// seconds.
    /// </summary>
    IEnumerator WaitGoogleAD()
    {
        while(true)
        {
            AdjustShowAD();
            yield return new WaitForSeconds(300);
        }
    }

    /// <summary>
    /// The ad button is visible only when the cooldown has ended and the normal main view is shown.
    /// </summary>
    void AdjustShowAD()
    {
        if (m_ADTime && m_isCharacter)
        {
            m_googleADButton.gameObject.SetActive(true);
        }
        else
        {
            m_googleADButton.gameObject.SetActive(false);
        }
    }
    
    void doFacebookShare()
    {
        SdkManager.GetInstance().doFacebookShare();
    }

    void getFreeGift()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_freeGiftBoard, true);
    }
    void HideFreeGift()
    {
        m_freeGiftButton.gameObject.SetActive(false);
    }
    void getFirstGift()
    {
        PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_FirstBoard, true);
    }

    /// <summary>
    /// Runs on CHANGE_DIAMOND and on each enable. Once any money has been spent, the first-gift
    /// button shows with its effect until GetIsFirst reports true. With nothing spent, only the
    /// effect is hidden and the button keeps whatever visibility it had.
    /// </summary>
    private void RefreshFirst()
    {
        if (SaveManager.Instance.LoadCostMoney() > 0)
        {

            if(SaveManager.Instance.GetIsFirst())
            {
                m_FirstGiftButton.gameObject.SetActive(false);
            }
            else
            {
                m_FirstGiftButton.gameObject.SetActive(true);
                m_FirstGiftButtonEFF.gameObject.SetActive(true);
            }
        }
        else
        {
                m_FirstGiftButtonEFF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Called by name through Invoke from OnEnable.
    /// </summary>
    public void HideFakeLoading()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
    }
}
