/*
 * Shows the game's popup boards. Each request names a popup kind. The manager then either
 * instantiates a prefab loaded from Resources by path or, for purchasable gift kinds, hands the
 * kind to PresentModel.ShowAndCreate. Requests enter through ShowPopUI or ShowPresentPopUI and
 * pass through switch statements to small Show helpers, many of which end in CreatePopUI, which
 * also pauses the game while m_isPause is set. The single shared instance holds that pause flag
 * plus a failure baseline and toggles that make some popups alternate or wait for repeated
 * failures. RemovePopUI is the teardown: it resumes the game and destroys the popup.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System.Reflection;
public class PopUiManager
{
    /// <summary>
    /// Private so that GetInstance is the only way to get an instance. It reads the player's level
    /// and the saved failure count, so PlayerDataManager and SaveManager must be ready before the
    /// first GetInstance call.
    /// </summary>
    private PopUiManager()
    {
        m_exeLv = (int)PlayerDataManager.GetInstance().P_playerData.m_level;
        m_isAssadult = true;
        // The saved failure count at creation becomes the baseline that IsFailTwice measures new
        // failures against.
        m_extFailNum = (int)SaveManager.loadFailNum();
        // Both pack toggles start false, so the first alternating call for either weapon shows the
        // item pack, not the professional pack.
        m_isAntitank = false;
        m_isRocket = false;
    }

    /// <summary>
    /// Creates the instance lazily on the first call and returns that same object on every later
    /// call, so all state below is shared by every caller.
    /// </summary>
    public static PopUiManager GetInstance()
    {
        if (m_popUiManager == null)
        {
            m_popUiManager = new PopUiManager();
        }
        return m_popUiManager;
    }

    /// <summary>
    /// Only the first sixteen members have explicit values (1 to 16). Every later member takes the
    /// previous value plus one, so e_SuccessBuyBoard is 17 and e_FailBuyBoard is 18. Inserting or
    /// reordering a member in that implicit run shifts the number of every member after it.
    /// </summary>
    public enum EN_PopType
    {
        e_LevelUp = 1,      //升级
        e_NewBie = 2,       //新手
        e_ReBorn = 3,       //复活
        e_TJGod = 4,        //突击步枪大神
        e_JJGod = 5,       //狙击步枪大神
        e_BestGod = 6,       //最强战力
        e_Vip = 7,          //vip
        e_Item = 8,         //道具套装MP
        e_Antitank = 9,     //反坦克步枪
        e_AntitankProfesser = 10,       //反坦克步枪专家
        e_Rocket = 11,      //火箭炮
        e_RocketProfesser = 12,     //火箭炮专家
        e_ABigGold = 13,            //大量金币
        e_SmallDiamond = 14,        //一点钻石
        e_ABigDiamond = 15,         //大量钻石
        e_OldMan = 16,              //老司机
        e_SuccessBuyBoard,          //购买成功弹窗
        e_FailBuyBoard,             //购买失败弹窗
        e_AntitankProAndItem,       //反坦克步枪专家和打包
        e_RocketProAntItem,         //火箭炮专家和打包
        e_BuybulletBoard,           //弹药补充
        e_BuyAvatarBombBoard,
        e_NetError,
        e_CustomDialog,           //自定义弹窗
        e_CustomGet,              //恢复购买自定义弹窗
        e_CustomConfirm,         //带确认按钮的自定义弹窗
        e_XunZhang,              // 勋章礼包
        e_ZhiZunXunZhang,        //至尊勋章礼包
        e_TooBigDiamond,
        e_VeryBigDiamond,
        e_CheapGift,          //廉价礼包
        e_CureBag,          //救助礼包
        e_FirstBuyDiamond,      //首次抽奖
        e_SmallXunZhang,    //小型购买勋章
        e_BuyCommomBoard,
        e_EliteGift,        //精英礼包
        e_CommitScore,      //提交分数弹窗
        e_NikeName, //取名弹窗
        e_NewWeaponTip,    //获得新枪弹窗
        e_XingHang95,    //星航95
        e_FireGift,             //火神礼包
        e_EquipUpMax,         //装备满级
        e_BuyEquipUpSuccess,  //购买装备成功后弹窗
        e_LeaseWeapon,     //租赁武器
        e_LQGift,
        e_FQGift,
        e_GSGift,
        e_BaseMater,       //资源不足
        e_DivisionUpdate,  //军阶晋升
        e_WeaponComposition,               //武器合成
        e_CardBoard,            //获得卡牌
        e_ResubmitPvpResult,    //重警等级上传
        e_PVPRebon,             //死亡反攻
        e_NoticeBoard,          //公告
        e_ExchangeNotice,       //交换公告
        e_CollectionActivity,           //收集活动
        e_PhoneBoard,                       //手机弹窗
        e_RobbedNoticeBoard,                //被打劫提示
        e_QQBoard,                          //QQ弹窗
        E_Quest,  //日常任务
        e_SixStarSnipe,  //赠送六星武器
        e_DroneBoard, 
        e_CatDogBoard,
        e_DiamondGiftBoard,     //钻石太少弹窗
        e_GoldGiftBoard,        //金币太少弹窗
        e_ItemBuyBoard,
        e_freeGiftBoard,      //超值领取
        e_FirstBoard           //首页运营弹窗 

    };
    // self class
    private static PopUiManager m_popUiManager = null;
    public int m_exeLv = 0;      //上次保存播放的等级
    /// <summary>
    /// Decides which of the two rifle gifts ShowOldManPresentByClick shows next while both are
    /// unowned. It starts true, so the assault rifle gift comes first.
    /// </summary>
    public bool m_isAssadult;
    /// <summary>
    /// Failure count seen when the last "failed twice" trigger fired, or at construction. Only
    /// IsFailTwice moves it forward.
    /// </summary>
    public int m_extFailNum;
    /// <summary>
    /// Read by CreatePopUI to decide whether to pause the game. ShowPopUI(type, isPause) sets it
    /// for the length of one call and clears it when done.
    /// </summary>
    public bool m_isPause = false;
    public bool m_isAntitank;
    public bool m_isRocket;
    public int indexi;
    /// <summary>
    /// Callback overload. Only e_NetError and e_NewWeaponTip build anything; every other type
    /// returns null. It never sets m_isPause, so any pause depends on the flag's current value.
    /// </summary>
    public GameObject ShowPopUI(EN_PopType type, Action callBack)
    {
        GameObject parentObj = null;
        switch (type)
        {
            case EN_PopType.e_NetError:
                {
                    parentObj = CreatePopUI("common/NetErrorBoard");
                    // The button path must exist in the NetErrorBoard prefab, or Find returns null
                    // and this line throws. The callback is captured and checked for null only
                    // when the button is clicked, so passing null is allowed.
                    parentObj.transform.Find("CurUi/PanelBg/netError/shopSure").GetComponent<Button>().onClick.AddListener(
                        () =>
                        {
                            if (callBack != null)
                            {
                                callBack();
                            }
                        }
                        );
                    return parentObj;
                }
            case EN_PopType.e_NewWeaponTip:
                {
                    parentObj = CreatePopUI("common/NewWeaponBoard");

                    return parentObj;
                }
        }
        return parentObj;
    }
    /// <summary>
    /// Main entry point. It logs the requested type and its caller, then switches on the type. Some
    /// cases instantiate a prefab directly, some go through helpers that use CreatePopUI, and the
    /// rest fall through to ShowPresentPopUI.
    /// </summary>
    public void ShowPopUI(EN_PopType type, bool isPause = true)
    {
        UnityEngine.Debug.Log("+++ PopUiManager.ShowPopUI : " + type.ToString());
        // Frame 1 of a fresh stack trace is the method that called ShowPopUI, so the log names the
        // caller's class and method. This helps trace which screen triggered a popup.
        StackTrace st = new StackTrace();
        StackFrame sf = st.GetFrame(1);
        MethodBase currentMethod = sf.GetMethod();
        string className = currentMethod.ReflectedType.Name;
        UnityEngine.Debug.Log("+++ ClassName:" + className + "\nMethodName:" + currentMethod.Name);
        // Must be set before the switch so that any CreatePopUI reached from the cases below sees
        // it and pauses the game.
        m_isPause = isPause;

        switch (type)
        {
            case EN_PopType.e_SuccessBuyBoard:
                {
                    ShowSuccessBuyBoard();
                }
                break;
            case EN_PopType.e_FailBuyBoard:
                {
                    ShowFailBuyBoard();
                }
                break;
            case EN_PopType.e_BuybulletBoard:   //购买弹药板
                {
                    ShowBulletClipBuyBoard();
                }
                break;
            case EN_PopType.e_BuyAvatarBombBoard:
                {
                    ShowAvatarBombBuyBoard();
                }
                break;
            case EN_PopType.e_NetError:
                {
                    ShowNetErrorBoard();
                }
                break;
            case EN_PopType.e_FirstBuyDiamond:
                {
                    // Cases that call GameObject.Instantiate directly bypass CreatePopUI, so they
                    // never pause the game, whatever isPause was.
                    GameObject.Instantiate(Resources.Load("common/FirstBuyDiamond"));
                }
                break;
            case EN_PopType.e_BuyCommomBoard:
                {
                    // Shares the avatar bomb board prefab with e_BuyAvatarBombBoard.
                    ShowAvatarBombBuyBoard();
                }
                break;
            case EN_PopType.e_CommitScore:
                {
                    GameObject.Instantiate(Resources.Load("common/CommitScore"));
                }
                break;
            case EN_PopType.e_NikeName:
                {
                    GameObject.Instantiate(Resources.Load("common/NikeNameBoard"));
                }
                break;
            case EN_PopType.e_DivisionUpdate:
                {
                    GameObject.Instantiate(Resources.Load("common/DivisionUpdateBoard"));
                }
                break;
            case EN_PopType.e_WeaponComposition:
                {
                    GameObject.Instantiate(Resources.Load("common/WeaponCompositionBoard"));
                }
                break;
            case EN_PopType.e_CardBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/CardBoard"));
                }
                break;
            case EN_PopType.e_ResubmitPvpResult:
                {
                    CreatePopUI("common/Reupload");
                }
                break;
            case EN_PopType.e_PVPRebon:
                {
                    CreatePopUI("common/UIPVPReborn");
                }
                break;
            case EN_PopType.e_NoticeBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/NoticeBoard"));
                }
                break;
            case EN_PopType.e_ExchangeNotice:
                {
                    GameObject.Instantiate(Resources.Load("common/ExchangeNoticeBoard"));
                }
                break;
            case EN_PopType.e_CollectionActivity:
                {
                    GameObject.Instantiate(Resources.Load("common/CollectionActivity"));
                }
                break;
            case EN_PopType.e_PhoneBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/PhoneBoard"));
                }
                break;
            case EN_PopType.e_RobbedNoticeBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/RobbedNoticeBoard"));
                }
                break;
            case EN_PopType.e_QQBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/QQBoard"));
                }
                break;
            case EN_PopType.E_Quest:
                {
                    // The quest prefab gets its QuestBoard behaviour attached here at runtime,
                    // right after instantiation, rather than being looked up on the prefab.
                    UnityEngine.Object go = GameObject.Instantiate(Resources.Load("mainUI/QuestBoard"));
                    (go as GameObject).AddComponent<QuestBoard>();
                }
                break;
            case EN_PopType.e_DroneBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/DroneBoard"));
                }
                break;
            case EN_PopType.e_CatDogBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/CatDogBoard"));
                }
                break;
            case EN_PopType.e_DiamondGiftBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/DiamondGiftBoard"));
                }
                break;
            case EN_PopType.e_GoldGiftBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/GoldGiftBoard"));
                }
                break;
            case EN_PopType.e_ItemBuyBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/ItemBuyBoard"));
                }
                break;
            case EN_PopType.e_freeGiftBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/FreeGiftBoard"));
                }
                break;
            case EN_PopType.e_FirstBoard:
                {
                    GameObject.Instantiate(Resources.Load("common/FirstBoard"));
                }
                break;
            default:
                // Any type not listed above lands here. Rebirth and level-up have their own
                // helpers, and everything else is passed on to the gift switch.
                if (type == EN_PopType.e_ReBorn)
                {
                    ShowReBornPresent();
                }
                else if (type == EN_PopType.e_LevelUp)
                {
                    ShowPlayerLevelUp();
                }
                else
                {
                    // Types with no case in ShowPresentPopUI, such as e_NewBie or the custom
                    // dialog kinds, produce no popup at all through this path.
                    ShowPresentPopUI(type);
                }
                break;
        }
        // Cleared after every dispatch, so CreatePopUI calls made later from outside ShowPopUI
        // don't pause unless something sets the flag again.
        m_isPause = false;
    }

    /// <summary>
    /// Maps gift popup types to PresentModel kinds or to helpers that check ownership or alternate
    /// between packs. Types not listed do nothing.
    /// </summary>
    private void ShowPresentPopUI(EN_PopType type)
    {
        switch (type)
        {
            case EN_PopType.e_TJGod:
                {
                    ShowTJPresent();
                }
                break;
            case EN_PopType.e_JJGod:
                {
                    ShowJJPresent();
                }
                break;
            case EN_PopType.e_OldMan:
                {
                    ShowOldManPresentByClick();
                }
                break;
            case EN_PopType.e_BestGod:
                {
                    ShowBestPowerPresentByClick();
                }
                break;
            case EN_PopType.e_Vip:
                {
                    ShowVIPPresentByClick();
                }
                break;
            case EN_PopType.e_Item:
                {
                    ShowItemPresent();
                }
                break;
            case EN_PopType.e_Antitank:
                {
                    ShowAntitankPresent();
                }
                break;
            case EN_PopType.e_AntitankProfesser:
                {
                    ShowAntitankProfesserPresent();
                }
                break;
            case EN_PopType.e_Rocket:
                {
                    ShowRocketPresent();
                }
                break;
            case EN_PopType.e_RocketProfesser:
                {
                    ShowRocketProfesserPresent();
                }
                break;
            case EN_PopType.e_ABigGold:
                {
                    ShowABigGold();
                }
                break;
            case EN_PopType.e_SmallDiamond:
                {
                    // Passing a BuyManager kind makes CreatePopUI ignore the path string and build
                    // the board through PresentModel.ShowAndCreate.
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SmallDiamond);
                }
                break;
            case EN_PopType.e_ABigDiamond:
                {
                    ShowABigDiamond();
                }
                break;
            case EN_PopType.e_AntitankProAndItem:
                {
                    ShowAntitankProAndItem();
                }
                break;
            case EN_PopType.e_RocketProAntItem:
                {
                    ShowRocketProAndItem();
                }
                break;
            case EN_PopType.e_XunZhang:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_XunZhang);
                }
                break;
            case EN_PopType.e_ZhiZunXunZhang:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ZhiZunXunZhang);
                }
                break;
            case EN_PopType.e_TooBigDiamond:
                {
                    // The popup type and the kind have different names here: e_TooBigDiamond maps
                    // to e_BigBigDiamond.
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigBigDiamond);
                }
                break;
            case EN_PopType.e_VeryBigDiamond:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VeryBigDiamond);
                }
                break;
            case EN_PopType.e_SmallXunZhang:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SmallXunZhang);
                }
                break;
            case EN_PopType.e_CheapGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_CheapGift);
                }
                break;
            case EN_PopType.e_CureBag:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_CureBag);
                }
                break;
            case EN_PopType.e_EliteGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ELITE);
                }
                break;
            case EN_PopType.e_FireGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_FireGift);
                }
                break;
            case EN_PopType.e_EquipUpMax:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_EQUIPALLMAX);
                }
                break;
            case EN_PopType.e_BuyEquipUpSuccess:
                {
                    // These two entries pass no kind, so they load their own prefabs by path
                    // instead of going through PresentModel.
                    PopUiManager.GetInstance().CreatePopUI("common/EquipMaxBoard");
                }
                break;
            case EN_PopType.e_LeaseWeapon:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/LeaseWeaponBoard");
                }
                break;
            case EN_PopType.e_LQGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_LQGift);
                }
                break;
            case EN_PopType.e_FQGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_FQGift);
                }
                break;
            case EN_PopType.e_GSGift:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_GSGift);
                }
                break;
            case EN_PopType.e_BaseMater:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BaseMater);
                }
                break;
            case EN_PopType.e_SixStarSnipe:
                {
                    PopUiManager.GetInstance().CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_SixStarSnipe);
                }
                break;
        }
    }


    /// <summary>
    /// Custom-text overload. The dialog, sprites, id and explain values are used only by the three
    /// custom types. Any other type ignores them and goes to the private gift switch.
    /// </summary>
    public void ShowPresentPopUI(EN_PopType type, string dialog, bool isShowDiamond = false, int id = 0, Sprite ContentImag = null, Sprite confirmButtonImag = null, string explain = null)
    {
        GameObject showedPopUI = null;
        switch (type)
        {
            case EN_PopType.e_CustomDialog:
                {
                    showedPopUI = CreatePopUI("common/DialogBoard");
                    // Writes the caller's text into a fixed child path of the DialogBoard prefab.
                    // That path must exist or the lookup throws.
                    showedPopUI.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text = dialog;
                }
                break;
            case EN_PopType.e_CustomGet:
                {
                    showedPopUI = CreatePopUI("common/GetBoard");
                    showedPopUI.transform.Find("CurUi/PanelBg/shopSuccess/buySuccessText").GetComponent<Text>().text = dialog;
                    // Sets the diamond display flag through the SuccessBuyBorad component, which
                    // sits on the CurUi child rather than on the root.
                    showedPopUI.transform.Find("CurUi").GetComponent<SuccessBuyBorad>().SetIsShowDiamond(isShowDiamond);
                }
                break;
            case EN_PopType.e_CustomConfirm:
                {
                    // Passing e_Null explicitly behaves the same as the default, so the confirm
                    // board is loaded by path. Its CustomConfirmBoard component must be on the
                    // root object.
                    showedPopUI = CreatePopUI("common/CustomConfirmBoard", BuyManager.EN_KindType.e_Null);
                    showedPopUI.GetComponent<CustomConfirmBoard>().GetData(dialog, id, ContentImag, confirmButtonImag, explain);
                }
                break;
            default:
                {
                    ShowPresentPopUI(type);
                }
                break;
        }


    }

    /// <summary>
    /// Hides the ad video icon, resumes the game and destroys the popup at once. It resumes even if
    /// the popup never paused the game.
    /// </summary>
    public void RemovePopUI(GameObject popObj)
    {
        UnityEngine.Debug.Log("+++ PopUiManager.RemovePopUI");
        Adunion4Unity.Instance.HiddenVideoIcon();
        PauseGameManager.Instance().ResumeGame();
        UnityEngine.Object.DestroyImmediate(popObj);
    }
    /// <summary>
    /// Uses one of two creation paths. A non-null kind goes to PresentModel.ShowAndCreate and
    /// ignores popName. Otherwise the prefab at popName is loaded from Resources and instantiated.
    /// The game is paused only while m_isPause is true.
    /// </summary>
    public GameObject CreatePopUI(string popName, BuyManager.EN_KindType type = BuyManager.EN_KindType.e_Null)
    {
        GameObject showedPopUI;
        if (type != BuyManager.EN_KindType.e_Null)
        {
            showedPopUI = PresentModel.ShowAndCreate(type);
            // A PresentModel result can be null, and the pause is skipped in that case so the game
            // isn't frozen with no popup to close it.
            if (m_isPause && showedPopUI != null)
            {
                PauseGameManager.Instance().PauseGame();
            }
            return showedPopUI;
        }
        // Uses the "as" cast, so a loaded asset that isn't a GameObject yields null. The pause
        // below still happens in that case.
        showedPopUI = UnityEngine.Object.Instantiate(Resources.Load(popName)) as GameObject;
        if (m_isPause)
        {
            PauseGameManager.Instance().PauseGame();
        }
        return showedPopUI;
    }


    //-------------------------------------------showPopUi-------------------------------------------//
    //-----------------------------------------------------------------------------------------------//
    public void ShowGoldGift()
    {
        GetInstance().ShowPopUI(EN_PopType.e_GoldGiftBoard);
    }

    /// <summary>
    /// Routes through ShowPopUI with the default isPause of true, so this board comes from a direct
    /// instantiate case.
    /// </summary>
    public void ShowDiamondGift(float count = 0)
    {
        ShowPopUI(EN_PopType.e_DiamondGiftBoard);
    }
    //价格大于20的钻石，弹板
    public void ShowBigDiamond()
    {
        // Reports a view of the very-big-diamond kind with -1 as its second argument before
        // showing that gift through the default ShowPopUI branch.
        DataReportManager.instance.DataEyeForView(BuyManager.EN_KindType.e_VeryBigDiamond, -1);
        ShowPopUI(EN_PopType.e_VeryBigDiamond);
    }

    /// <summary>
    /// Completes the purchase through BuyManager first, then shows the diamond gift board. The
    /// goods are passed by reference, so goodPrice is read after ReturnSuccessBuy has had its
    /// chance to change it.
    /// </summary>
    public void ShowDiamondGift(ref BuyManager.KindsInfo goods, DataReportManager.EN_ITEMSOURCE from, Action action)
    {
        BuyManager.GetInstance().ReturnSuccessBuy(ref goods, from, action);
        ShowDiamondGift(goods.goodPrice);
    }

    //-------------------------------------------------------------------------------------------//
    private bool IsLevelUp()
    {
        return true;
    }

    /// <summary>
    /// IsLevelUp always returns true, so every call broadcasts the level-up event and then opens
    /// the level-up board.
    /// </summary>
    private void ShowPlayerLevelUp()
    {
        if (IsLevelUp() == true)
        {
            vp_GlobalEvent.Send(EventName.LEVELUPMESSAGE);
            CreatePopUI("common/PlayerLvUpUi");
        }
    }
    //-------------------------------------------------------------------------------------------//
    //-------------------------------------------------------------------------------------------//
    private bool IsShowNewBie()
    {
        // True while the newbie pack is not owned, so the newbie gift is offered only until it is
        // bought.
        return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_NewBiePre);
    }

    private void ShowNewBiePresent()
    {
        if (IsShowNewBie() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_NewBiePre);
        }
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowReBorn()
    {
        return true;
    }

    private void ShowReBornPresent()
    {
        if (IsShowReBorn() == true)
        {
            CreatePopUI("common/ReBornPresent");
        }
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowAntitank()
    {
        return true;
    }

    private void ShowAntitankPresent()
    {
        if (IsShowAntitank() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_AntitankPre);
        }
    }

    private void ShowAntitankProfesserPresent()
    {
        CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_AntitankeProfesser);
    }

    /// <summary>
    /// Alternates on each call. The first call shows the item pack because m_isAntitank starts
    /// false, the second shows the antitank professional pack, and so on. The toggle flips even
    /// when nothing changes about ownership.
    /// </summary>
    private void ShowAntitankProAndItem()
    {
        if (m_isAntitank == true)
        {
            ShowAntitankProfesserPresent();
        }
        else
        {
            ShowItemPresent();
        }
        m_isAntitank = !m_isAntitank;
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowRocket()
    {
        return true;
    }

    private void ShowRocketPresent()
    {
        if (IsShowRocket() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_rocketPre);
        }
    }

    private void ShowRocketProfesserPresent()
    {
        CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_RocketProfesser);
    }

    /// <summary>
    /// Same alternation as the antitank version, driven by its own m_isRocket flag, so the two
    /// sequences advance independently.
    /// </summary>
    private void ShowRocketProAndItem()
    {
        if (m_isRocket == true)
        {
            ShowRocketProfesserPresent();
        }
        else
        {
            ShowItemPresent();
        }
        m_isRocket = !m_isRocket;
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowAssault()
    {
        // True while the assault rifle pack is unowned. IsShowAWP and IsShowBestPower follow the
        // same rule for their own packs.
        bool showFlag = false;
        showFlag = !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_TJPre);
        return showFlag;
    }

    private bool IsShowAWP()
    {
        bool showFlag = false;
        showFlag = !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_JJPre);
        return showFlag;
    }

    private bool IsShowBestPower()
    {
        bool showFlag = false;
        showFlag = !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre);
        return showFlag;
    }
    //-----------------------------------------------------------------------------------------//
    private bool IsFailTwice()
    {
        bool isFailTwice = false;
        int failNum = (int)SaveManager.loadFailNum();
        if (failNum - m_extFailNum >= 2)
        {
            m_extFailNum = (int)SaveManager.loadFailNum();
            isFailTwice = true;
        }
        return isFailTwice;
    }

    private void ShowTJPresent()
    {
        if (IsShowAssault() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
        }
    }

    private void ShowJJPresent()
    {
        if (IsShowAWP() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
        }
    }

    /// <summary>
    /// With both rifle packs unowned it alternates between them using m_isAssadult. With only one
    /// unowned it shows that one. With both owned it shows nothing and leaves the toggle unchanged.
    /// </summary>
    private void ShowOldManPresentByClick()
    {
        if (IsShowAssault() == true && IsShowAWP() == true)
        {
            if (m_isAssadult == true)
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
            }
            else
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
            }
            m_isAssadult = !m_isAssadult;
        }
        else
        {
            // Reached only when at least one pack is owned, so these two checks pick whichever
            // single pack is still unowned.
            if (IsShowAssault() == true)
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_TJPre);
            }
            if (IsShowAWP() == true)
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_JJPre);
            }
        }


    }

    private void ShowBestPowerPresentByClick()
    {
        if (IsShowBestPower() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BestPre);
        }

    }

    /// <summary>
    /// The lock check comes before IsFailTwice, so failures made while the interface is locked keep
    /// adding up against the old baseline and can trigger right after unlocking. The elite gift is
    /// offered first, then the best-power gift. When both are owned, the baseline still advances
    /// but nothing is shown.
    /// </summary>
    public void ShowOldManAndBestPowerPresentByAuto()
    {
        //--连续失败两次，弹出精英礼包，精英礼包已经购买，弹出最强战力
        if (LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index11))
        {
            return;
        }
        if (IsFailTwice() == true)
        {
            if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_ELITE))
            {
                ShowPopUI(EN_PopType.e_EliteGift);
            }
            else if (!BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_BestPre))
            {
                ShowPopUI(EN_PopType.e_BestGod);
            }
        }
    }

    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsNewDay()
    {
        bool isNewDay = false;
        //--判断是否为新的一天
        isNewDay = (SaveManager.Instance.loadDailyDataByType(GameDefine.DailyDataType.e_showVip) != 0 ? 0 : 1) != 0;
        return isNewDay;
    }

    public bool IsShowVIP()
    {
        return !BuyManager.GetInstance().IsHavedByKindId(BuyManager.EN_KindType.e_VIPPre);
    }

    private void ShowVIPPresentByClick()
    {
        if (IsShowVIP() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VIPPre);
        }
    }

    /// <summary>
    /// At most one automatic offer per zero-to-nonzero step of the daily counter. It shows the VIP
    /// pack while that pack is unowned and the big diamond pack otherwise. It calls CreatePopUI
    /// directly, so pausing follows the current m_isPause.
    /// </summary>
    public void ShowVIPPresentOrDiamondByAuto()
    {
        if (LevelLockManager.Instance().GetInterfaceIsLock(LevelLockManager.btnId_index11))
        {
            return;
        }
        if (IsNewDay() == true)
        {
            if (IsShowVIP() == true)
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VIPPre);
            }
            else
            {
                CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigDiamond);
            }
            // Recorded after either popup, so owning VIP doesn't make the diamond offer repeat
            // within the same counter period.
            SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_showVip, 1);
        }
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowItem()
    {
        return true;
    }

    private void ShowItemPresent()
    {
        if (IsShowItem() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_ItemPre);
        }
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowABigGold()
    {
        return true;
    }

    private void ShowABigGold()
    {
        if (IsShowABigGold() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_VeryBigGold);
        }
    }
    //-----------------------------------------------------------------------------------------//
    //-----------------------------------------------------------------------------------------//
    private bool IsShowABigDiamond()
    {
        return true;
    }

    private void ShowABigDiamond()
    {
        if (IsShowABigDiamond() == true)
        {
            CreatePopUI("common/PresentModel", BuyManager.EN_KindType.e_BigDiamond);
        }
    }
    //-----------------------------------------------------------------------------------------//

    private void ShowAvatarBombBuyBoard()
    {
        CreatePopUI("common/AvatarBombBuyBoard");
    }

    private void ShowBulletClipBuyBoard()
    {
        CreatePopUI("common/BulletclipBuyBoard");
    }

    private void ShowSuccessBuyBoard()
    {
        CreatePopUI("common/SuccessBuyBoard");
    }

    private void ShowFailBuyBoard()
    {
        CreatePopUI("common/FailBuyBoard");
    }

    private void ShowNetErrorBoard()
    {
        CreatePopUI("common/NetErrorBoard");
    }
    /// <summary>
    /// Builds the message from two localized texts with the status code between them. Both texts
    /// become part of the format string, so any brace inside them is parsed by string.Format.
    /// </summary>
    public void ShowNetError(int status)
    {
        GetInstance().ShowPresentPopUI(EN_PopType.e_CustomDialog,
        string.Format(ChooseTextHandle.getFontContent(663) + "{0}\n\n" + ChooseTextHandle.getFontContent(664), status));
    }
}
