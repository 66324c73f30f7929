/*
 * Shows a purchase popup for one goods kind and sends the player's buy choice down the matching
 * payment path. ShowAndCreate looks up the kind and records it as BuyManager's current kind. For
 * show type 0 it does nothing, for type 1 it pushes an SDK point directly, and for types 2 to 5 it
 * instantiates the prefab and calls ShowUI, which hides the boards and then activates one by show
 * type. Each board setter stores the kind in m_kindInfo, and the buy buttons later read it through
 * BuyGoods to pick RMB, diamond or honor payment. The static m_isDeficiency flag is shared by all
 * instances, and a BUYSTATE event sets m_isRemove so that Update asks PopUiManager to remove the
 * popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameDefine;
using CodeStage.AntiCheat.ObscuredTypes;
using KindsInfo = BuyManager.KindsInfo;
using EN_KindType = BuyManager.EN_KindType;

/// <summary>
/// 商品赠送界面
/// </summary>
public class PresentModel : MonoBehaviour
{
    #region [属性]

    private string m_posID; // 打点位置ID
    private bool m_isRemove = false; // 是否移除界面
    private Image m_preBoard = null; // 一张大图显示
    /// <summary>
    /// Kind shown by the active board; each Show method assigns it, and BuyGoods, ClickButton and
    /// CurrencyPay read it when a button is pressed.
    /// </summary>
    private KindsInfo m_kindInfo;
    /// <summary>
    /// Static, so it outlives a single popup: a diamond purchase that isn't met sets it, GetPosID
    /// consumes it for fight and shop sources, and ClickButton and RMB purchases clear it.
    /// </summary>
    public static bool m_isDeficiency = false;
    /// <summary>
    /// Honor-shop record used for show type 4; CurrencyPay and OnCurrencyPay read its buy count,
    /// name and goods type, so ShowFour must have set it before an honor purchase.
    /// </summary>
    private HonorGoods m_goodsData = null;

    #region [界面1 -- 通用礼包]

    private GameObject m_giftBoard = null;
    private Text m_titleText = null; // 礼包标题
    private Button m_closeButton = null; // 关闭购买界面按钮
    private Button m_buyButton = null; // 购买按钮
    private HorizontalLayoutGroup m_grid = null;
    /// <summary>
    /// Template child under the grid; ShowGift hides it and clones it once for each reward entry.
    /// </summary>
    private AwardItem m_itemPrefab = null;
    private Text m_desText; //商品描述(测试)
    #endregion

    #region [界面2 -- 三方支付]

    private GameObject m_thirdGo = null; // 界面组件
    private Image thirdIconImage = null; // 商品图标
    private Button thirdSmsButton = null; // 短信购买按钮
    private Button thirdAlipayButton = null; // 支付宝购买按钮
    private Button thirdWechatButton = null; // 微信支付按钮
    private Button thirdCloseButton = null; // 关闭界面按钮
    private Text thirdSmsText = null; // 短信花费
    private Text thirdAlipayText = null; // 支付宝花费
    private Text thirdWechatText = null; // 微信花费

    #endregion

    #region [界面3 -- 武器与炸弹]
    private GameObject m_exchangeGo = null;
    private Image m_exchangeIconImage = null;
    private Text m_exchangePriceText = null;
    #endregion

    #region [新版大厅弹窗]
    private Image m_newPreBoard = null;
    private GameObject m_newPreGo = null;
    #endregion

    #endregion

    #region [Unity声明周期]
    /// <summary>
    /// Caches each board's components by fixed child paths under CurUi and wires the buttons; a
    /// path missing from the prefab makes Find return null and the GetComponent call throw. The SMS
    /// button and the gift buy button both go through ShopBuy, which uses the SDK's default
    /// payment, while the Alipay and Wechat buttons pass a fixed channel.
    /// </summary>
    private void Awake()
    {
        // 初始区
        m_preBoard = transform.Find("CurUi/PreBoard").GetComponent<Image>(); // 预览界面
        m_newPreGo = transform.Find("CurUi/NewPreBoard").gameObject;
        m_newPreBoard = transform.Find("CurUi/NewPreBoard").GetComponent<Image>();
        m_exchangeGo = transform.Find("CurUi/ExchangeBoard").gameObject;
        m_exchangeIconImage = transform.Find("CurUi/ExchangeBoard").GetComponent<Image>();
        m_exchangePriceText = transform.Find("CurUi/ExchangeBoard/BuyButton/PriceText").GetComponent<Text>();
        m_giftBoard = transform.Find("CurUi/GiftBoard").gameObject; // 礼包界面
        m_titleText = m_giftBoard.transform.Find("TitleText").GetComponent<Text>();
        m_closeButton = m_giftBoard.transform.Find("CloseButton").GetComponent<Button>();
        m_buyButton = m_giftBoard.transform.Find("BuyButton").GetComponent<Button>();
        m_grid = m_giftBoard.transform.Find("Grid").GetComponent<HorizontalLayoutGroup>();
        m_itemPrefab = m_giftBoard.transform.Find("Grid/awardItem").GetComponent<AwardItem>();
        m_desText = m_giftBoard.transform.Find("DesText").GetComponent<Text>();
        // The gift board starts hidden; ShowUI decides which board becomes visible.
        m_giftBoard.SetActive(false);
        m_buyButton.onClick.AddListener(ShopBuy);
        m_closeButton.onClick.AddListener(ClickButton);
        // 三方界面
        m_thirdGo = transform.Find("CurUi/ThirdBoard").gameObject;
        thirdIconImage = transform.Find("CurUi/ThirdBoard/IconImage").GetComponent<Image>();
        thirdSmsButton = transform.Find("CurUi/ThirdBoard/SmsButton").GetComponent<Button>();
        thirdAlipayButton = transform.Find("CurUi/ThirdBoard/AlipayButton").GetComponent<Button>();
        thirdWechatButton = transform.Find("CurUi/ThirdBoard/WechatButton").GetComponent<Button>();
        thirdCloseButton = transform.Find("CurUi/ThirdBoard/CloseButton").GetComponent<Button>();
        thirdSmsText = transform.Find("CurUi/ThirdBoard/SmsButton/Text").GetComponent<Text>();
        thirdAlipayText = transform.Find("CurUi/ThirdBoard/AlipayButton/Text").GetComponent<Text>();
        thirdWechatText = transform.Find("CurUi/ThirdBoard/WechatButton/Text").GetComponent<Text>();
        thirdSmsButton.onClick.AddListener(ShopBuy);
        thirdAlipayButton.onClick.AddListener(() =>
        {
            BuyGoods(EN_PAYMENT.Alipay);
        });
        thirdWechatButton.onClick.AddListener(() =>
        {
            BuyGoods(EN_PAYMENT.Wechat);
        });
        thirdCloseButton.onClick.AddListener(ClickButton);

        // 注册事件
        vp_GlobalEvent.Register(EventName.BUYSTATE, SetBuyState);
    }
    /// <summary>
    /// Undoes the BUYSTATE registration made in Awake so that a destroyed popup no longer receives
    /// the event, and clears BuyManager's pending return buy.
    /// </summary>
    private void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.BUYSTATE, SetBuyState);
        BuyManager.GetInstance().ClearReturnBuy();
        this.m_buyButton.onClick.RemoveAllListeners();
        this.m_closeButton.onClick.RemoveAllListeners();
    }
    private void Update()
    {
        // Removal is deferred to Update after BUYSTATE arrives; the flag stays true, so
        // RemovePopUI is requested every frame until the object is gone.
        if (m_isRemove)
        {
            PopUiManager.GetInstance().RemovePopUI(this.gameObject);
        }
    }
    #endregion

    #region [类方法]

    public static GameObject ShowAndCreate(EN_KindType type)
    {
        // Setting CurBuyKindType first records the kind even when no popup is created.
        KindsInfo info = BuyManager.GetInstance().GetKindsById(type);
        BuyManager.GetInstance().CurBuyKindType = info.kindId;
        PresentModel pm = null;
        switch (info.showType)
        {
            case 0:    //0为不弹出
                break;
            case 1://1调sdk
                // Type 1 calls the SDK with the buy id, the statistics position and the level
                // mapped from that position, and shows no popup.
                string buyId = BuyManager.GetInstance().GetBuyIdBuKindId(info.kindId);
                string posId = GetPosID(info);
                string levelId = SdkDataManager.GetLevel(posId);
                PushManager.Instance.PushSDKPoint(buyId, posId, levelId, (int)NewPayManager.Instance.GetSdkName());
                break;
            case 2://礼包
            case 3://武器或炸弹
            case 4://钻石界面
            case 5://新版大厅
                // ShowUI re-resolves the kind through GetOppsiteInfo, so the board shown may
                // describe a different kind than info.
                pm = Create();
                pm.ShowUI(info);
                break;
        }
        // Only types 2 to 5 create a popup. If ShowUI destroyed it because the resolved kind has
        // show type 0, Unity's overloaded null check makes pm compare equal to null and null is
        // returned.
        if (pm != null)
            return pm.gameObject;
        return null;
    }

    public static PresentModel Create()
    {
        // Loads the PresentModel prefab from Resources and instantiates it. Awake runs during
        // Instantiate only if the prefab is active, and ShowUI depends on the references Awake
        // caches.
        GameObject go = GameObject.Instantiate(Resources.Load("common/PresentModel")) as GameObject;
        PresentModel pm = go.GetComponent<PresentModel>();
        return pm;
    }

    /// <summary>
    /// 获取统计打点位置ID
    /// </summary>
    private static string GetPosID(KindsInfo info)
    {
        // Maps the global POP_PLACE source to a statistics position id; any source not listed
        // keeps "0".
        string posID = "0";
        switch (DataReportManager.instance.POP_PLACE)
        {
            case DataReportManager.EN_ITEMSOURCE.ITEM_successPush: // 战斗胜利
                posID = "1"; // 战斗胜利推
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_failPush: // 战斗失败
                posID = "2"; // 战斗失败推
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_shopPush: // 商店
                posID = "4"; // 道具ID【功能提示】
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_returnPush: // 返回按钮
                posID = "6"; // RETURN按钮离开弹礼包界面
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_enterPush:   // 关卡等级不够[背包满]
                posID = "3"; // 背包满
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_endnessPush: // 无尽模式
                posID = "5"; // 无尽模式死亡[可以继续起复]
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_golden_1Push: // 死亡复活
                posID = "7"; // 死亡失败复活
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_golden_2Push: // 战斗胜利
                posID = "8"; // 闪金胜利双倍
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_golden_3Push: // 进入闪金时候
                posID = SdkDataManager.pos_shanJin3Tui; // 进入弹出
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_SUCCESS_PUSH:
                posID = SdkDataManager.pos_pvpSuccess;
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_PVPAYSN_FAILE_PUSH:
                posID = SdkDataManager.pos_pvpFailure;
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_MAINGOLD:
            case DataReportManager.EN_ITEMSOURCE.ITEM_MAINGIFT:
                posID = "10"; // GOLD/GIFT主界面
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_WEAPON:
                posID = SdkDataManager.pos_wuQi; // 单买武器
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT:
                // Reading the deficiency flag consumes it, so only the first position lookup after
                // a diamond shortage reports pos_buZu.
                if (m_isDeficiency)
                {
                    posID = SdkDataManager.pos_buZu; // 战斗货币不足
                    m_isDeficiency = false;
                }
                else
                {
                    posID = SdkDataManager.pos_zhanDou; // BOSS战斗
                }
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_SHOP:
            case DataReportManager.EN_ITEMSOURCE.ITEM_NOSTRENGTH:
            case DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPSTAR:
            case DataReportManager.EN_ITEMSOURCE.ITEM_MAINDIAMOND:
            case DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYONCE:
            case DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLOTTERYTEN:
            case DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYONCE:
            case DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLOTTERYTEN:
            case DataReportManager.EN_ITEMSOURCE.ITEM_GOLDLUCKY:
            case DataReportManager.EN_ITEMSOURCE.ITEM_DIAMONDLUCKY:
                // For shop-like sources, currency packs and lotteries get the shortage position or
                // the main-screen position "10", and any other kind falls back to pos_zhanDou.
                // Example: ITEM_SHOP with e_SmallGold and no deficiency gives "10"; ITEM_SHOP with
                // e_LQExchange gives pos_zhanDou.
                if ((info.kindId == EN_KindType.e_VeryBigDiamond) || (info.kindId == EN_KindType.e_BigDiamond) || 
                    (info.kindId == EN_KindType.e_SmallDiamond) || (info.kindId == EN_KindType.e_VeryBigGold) || 
                    (info.kindId == EN_KindType.e_BigGOld) || (info.kindId == EN_KindType.e_SmallGold) ||
                    (info.kindId == EN_KindType.e_BigBigDiamond) || (info.kindId == EN_KindType.e_BigBigGold) ||
                    (info.kindId == EN_KindType.e_GiganticDiamond) || (info.kindId == EN_KindType.e_ColossalDiamond) ||
                    (info.kindId == EN_KindType.e_EnormousDiamond) || (info.kindId == EN_KindType.e_GoldLotteryOnce) ||
                    (info.kindId == EN_KindType.e_GoldLotteryTen) || (info.kindId == EN_KindType.e_DiamondLotteryOnce) || 
                    (info.kindId == EN_KindType.e_DiamondLotteryTen))
                {
                    if (m_isDeficiency)
                    {
                        posID = SdkDataManager.pos_buZu; // 货币不足
                        m_isDeficiency = false;
                    }
                    else
                    {
                        posID = "10"; // GOLD/GIFT主界面
                    }
                }
                else
                {
                    posID = SdkDataManager.pos_zhanDou; // BOSS战斗
                }
                break;
            case DataReportManager.EN_ITEMSOURCE.ITEM_EQUIPUPGRADE:
            case DataReportManager.EN_ITEMSOURCE.ITEM_WEAPONUPGRADE:
                posID = SdkDataManager.pos_buZu; // 装备强化不足
                break;

            case DataReportManager.EN_ITEMSOURCE.ITEM_BASE:
            case DataReportManager.EN_ITEMSOURCE.ITEM_PVPFIGHT:
            case DataReportManager.EN_ITEMSOURCE.ITEM_BASEINTERFACE:
            case DataReportManager.EN_ITEMSOURCE.ITEM_CARDBOARD:
                posID = SdkDataManager.pos_pvpLack;
                break;

            case DataReportManager.EN_ITEMSOURCE.ITEM_HONORSHOP:
                posID = SdkDataManager.pos_pvpShop;
                break;
        }

        return posID;
    }
    #endregion

    #region [普通方法]
    /// <summary>
    /// 设置打点位置
    /// </summary>
    /// <param name="posID"></param>
    public void SetPosID(string posID)
    {
        m_posID = posID;
    }

    public void SetBuyState()
    {
        // Removal happens in a later Update rather than inside the event callback.
        m_isRemove = true;
    }
    #endregion
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public void ClickButton()
    {
        // Reports the close with -1, removes the popup, and resets POP_PLACE and the deficiency
        // flag, so a later popup isn't attributed to this source.
        DataReportManager.instance.DataEyeForClose(m_kindInfo.kindId, -1);
        PopUiManager.GetInstance().RemovePopUI(this.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
        m_isDeficiency = false;
    }

    /// <summary>
    /// 点击购买
    /// </summary>
    public void ShopBuy()
    {
        // Uses whatever payment the current SDK reports; the Alipay and Wechat buttons pass a
        // fixed channel instead.
        EN_PAYMENT payment = NewPayManager.Instance.GetSdkName();
        BuyGoods(payment);
    }
    /// <summary>
    /// 显示UI根据不同类型
    /// </summary>
    private void ShowUI(KindsInfo kindInfo)
    {
        // The kind is replaced by GetOppsiteInfo's result before dispatch, so showType here comes
        // from the resolved kind, not from the one ShowAndCreate switched on.
        kindInfo = GetOppsiteInfo(kindInfo.kindId);
        // 默认把所有界面隐藏
        m_preBoard.gameObject.SetActive(false);
        m_giftBoard.SetActive(false);
        m_thirdGo.SetActive(false);
        m_exchangeGo.SetActive(false);
        m_newPreGo.SetActive(false);
        // UseNewUI is reset on each show and set again only for type 5.
        NewPayManager.Instance.UseNewUI = false;
        switch (kindInfo.showType)
        {
            case 0:    //0为不弹出
                // Type 0 here means there is nothing to offer, for example a gun exchange with no
                // eligible weapon. The game is resumed and the popup is destroyed at once, which
                // makes ShowAndCreate return null.
                PauseGameManager.Instance().ResumeGame();
                GameObject.DestroyImmediate(this.gameObject);
                break;
            case 1://1调sdk
                // A ShowType of zero or less shows the single large preview; a positive value
                // shows the board with per-channel prices.
                if (PushManager.Instance.ShowType <= 0)
                {
                    CreateSingleModel(kindInfo);
                }
                else
                {
                    ShowThird(kindInfo);
                }
                break;
            case 2://礼包
                ShowGift(kindInfo);
                break;
            case 3://武器或炸弹
                ShowExchange(kindInfo);
                break;
            case 4://钻石界面
                // ShowFour stores the honor record and its kind for honor payment and activates no
                // board.
                HonorGoods honor = HonorShopManager.Instance.GetDataByGoodsID(kindInfo.kindId);
                ShowFour(honor);
                break;
            case 5: // 新版大厅弹窗
                NewPayManager.Instance.UseNewUI = true;
                ShowNewPreBoard(kindInfo);
                break;
        }
    }
    /// <summary>
    /// 因为之前要做武器和炸弹随机一种弹出处理，现在需求改变了改为，针对都是这个页面的商品，然后对其扣费方式各有区分。
    /// </summary>
    private KindsInfo GetOppsiteInfo(EN_KindType payID)
    {
        // Exchange kinds keep their own display data but take all three prices from the kind that
        // BuyManager.GetOppsiteID pairs them with. Other kinds are returned unchanged from
        // BuyManager.
        KindsInfo curInfo = new KindsInfo();
        curInfo = default(KindsInfo);
        EN_KindType oppsitePayType = EN_KindType.e_Null;
        KindsInfo oppsiteInfo = new KindsInfo();
        oppsiteInfo = default(KindsInfo);
        switch (payID)
        {
            case EN_KindType.e_GunExchange:
                // A slot is a candidate when its gun exists, its star value is at most 6, and
                // GetSameGun for the listed id is not positive; slots 0 to 2 each map to one
                // exchange kind.
                List<int> indexIds = new List<int>();

                if (PlayerDataManager.GetInstance().m_weaponData[0].gunData != null &&
                    (int)PlayerDataManager.GetInstance().m_weaponData[0].gunData.WeaponStar <= 6 &&
                    GunDataManager.Instance.GetSameGun(1106) <= 0)
                {
                    indexIds.Add((int)EN_KindType.e_PB9MKExchange);
                }
                if (PlayerDataManager.GetInstance().m_weaponData[1].gunData != null &&
                    (int)PlayerDataManager.GetInstance().m_weaponData[1].gunData.WeaponStar <= 6 &&
                    GunDataManager.Instance.GetSameGun(1208) <= 0)
                {
                    indexIds.Add((int)EN_KindType.e_GS48SExchange);
                }
                if (PlayerDataManager.GetInstance().m_weaponData[2].gunData != null &&
                    (int)PlayerDataManager.GetInstance().m_weaponData[2].gunData.WeaponStar <= 6 &&
                    GunDataManager.Instance.GetSameGun(1307) <= 0)
                {
                    indexIds.Add((int)EN_KindType.e_QS50SExchange);
                }

                if (indexIds.Count > 0)
                {
                    // Random.Range with int bounds excludes the maximum, so with two candidates
                    // indexNumber is 0 or 1 with equal chance.
                    int indexNumber = UnityEngine.Random.Range(0, indexIds.Count);
                    curInfo = BuyManager.GetInstance().GetKindsById((EN_KindType)indexIds[indexNumber]);
                    oppsitePayType = BuyManager.GetInstance().GetOppsiteID(curInfo.kindId);
                    oppsiteInfo = BuyManager.GetInstance().GetKindsById(oppsitePayType);
                    curInfo.goodPrice = oppsiteInfo.goodPrice;
                    curInfo.wechatPrice = oppsiteInfo.wechatPrice;
                    curInfo.alipayPrice = oppsiteInfo.alipayPrice;
                }
                else
                {
                    // With no candidate, show type 0 makes ShowUI resume the game and destroy the
                    // popup.
                    curInfo.kindId = EN_KindType.e_Null;
                    curInfo.showType = 0;
                }
                break;

            // Same price substitution as the gun case, but for a fixed kind.
            case EN_KindType.e_LQExchange:
                curInfo = BuyManager.GetInstance().GetKindsById(EN_KindType.e_LQExchange);
                oppsitePayType = BuyManager.GetInstance().GetOppsiteID(curInfo.kindId);
                oppsiteInfo = BuyManager.GetInstance().GetKindsById(oppsitePayType);
                curInfo.goodPrice = oppsiteInfo.goodPrice;
                curInfo.wechatPrice = oppsiteInfo.wechatPrice;
                curInfo.alipayPrice = oppsiteInfo.alipayPrice;
                break;

            case EN_KindType.e_GSExchange:
                curInfo = BuyManager.GetInstance().GetKindsById(EN_KindType.e_GSExchange);
                oppsitePayType = BuyManager.GetInstance().GetOppsiteID(curInfo.kindId);
                oppsiteInfo = BuyManager.GetInstance().GetKindsById(oppsitePayType);
                curInfo.goodPrice = oppsiteInfo.goodPrice;
                curInfo.wechatPrice = oppsiteInfo.wechatPrice;
                curInfo.alipayPrice = oppsiteInfo.alipayPrice;
                break;

            case EN_KindType.e_FQExchange:
                curInfo = BuyManager.GetInstance().GetKindsById(EN_KindType.e_FQExchange);
                oppsitePayType = BuyManager.GetInstance().GetOppsiteID(curInfo.kindId);
                oppsiteInfo = BuyManager.GetInstance().GetKindsById(oppsitePayType);
                curInfo.goodPrice = oppsiteInfo.goodPrice;
                curInfo.wechatPrice = oppsiteInfo.wechatPrice;
                curInfo.alipayPrice = oppsiteInfo.alipayPrice;
                break;

            default:
                curInfo = BuyManager.GetInstance().GetKindsById(payID);
                break;
        }
        return curInfo;
    }
    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="payment">支付方式</param>
    private void BuyGoods(EN_PAYMENT payment)
    {
        // Branches on the kind's currency unit; a unit other than RMB, diamond or honor only plays
        // the click sound.
        if (m_kindInfo.goodUnit == EN_UnitType.UnitRMB) // 人民币购买
        {
            // RMB purchases go through BuyManager with a freshly computed position id, then reset
            // the popup source and the shortage flag. This branch doesn't remove the popup;
            // removal comes from the BUYSTATE handler.
            string posID = GetPosID(m_kindInfo);
            BuyManager.GetInstance().ShopBuy(m_kindInfo.kindId, posID, payment);
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
            m_isDeficiency = false;
        }
        else if (m_kindInfo.goodUnit == EN_UnitType.UnitDiamond) // 钻石购买
        {
            // 加密
            ObscuredInt cost = (int)m_kindInfo.goodPrice;
            // DiamondsChange with a negative amount reports whether the change was met; the
            // statistics, the data-change event, the popup removal and the item grant follow only
            // when it was.
            bool isMeet = PlayerDataManager.GetInstance().DiamondsChange(-cost);
            if (isMeet)
            {
                DataReportManager.instance.useDiamond(m_kindInfo.kindId, cost, (int)PlayerDataManager.GetInstance().Diamonds); // 统计
                vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
                PopUiManager.GetInstance().RemovePopUI(this.gameObject);
                BuyManager.GetInstance().AddObject(m_kindInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
            }
            else
            {
                // The shortage flag stays set until a later GetPosID for a fight or shop source, a
                // close, or an RMB buy clears it.
                m_isDeficiency = true;
                DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_DIALOGOPEN;
                PopUiManager.GetInstance().ShowDiamondGift(cost); // 弹土豪界面
                PopUiManager.GetInstance().RemovePopUI(this.gameObject);
            }
        }
        else if (m_kindInfo.goodUnit == EN_UnitType.UnitHonor) // 勋章购买
        {
            // Honor purchases are confirmed by the server in OnCurrencyPay.
            CurrencyPay();
        }
        AudioMusicManager.PlayEffectByID("UI_button");
    }

    // 界面1 —— 显示单张商品大图
    private void CreateSingleModel(KindsInfo kindInfo)
    {
        m_kindInfo = kindInfo;
        m_preBoard.gameObject.SetActive(true);
        m_preBoard.sprite = IconManager.Instance.GetSpriteByImgName(m_kindInfo.preName);
        // SetNativeSize resizes the image to the sprite's pixel size, so preview art of any size
        // shows unscaled.
        m_preBoard.SetNativeSize();
    }
    // 新版本的礼包界面
    private void ShowNewPreBoard(KindsInfo kindInfo)
    {
        m_kindInfo = kindInfo;
        m_newPreGo.SetActive(true);
        // The new board's art is found by renaming the preview, for example presentUI_gift becomes
        // NewPresentUI_gift; Replace changes every occurrence and leaves a name without presentUI
        // unchanged.
        string iconName = m_kindInfo.preName.Replace("presentUI", "NewPresentUI");
        m_newPreBoard.sprite = IconManager.Instance.GetSpriteByImgName(iconName);
        m_newPreBoard.SetNativeSize();
    }

    // 界面2 — 多带新手买武器炸弹界面
    private void ShowExchange(KindsInfo kindInfo)
    {
        m_kindInfo = kindInfo;
        m_exchangeGo.SetActive(true);
        m_exchangeIconImage.sprite = IconManager.Instance.GetSpriteByImgName(m_kindInfo.preName);
        m_exchangeIconImage.SetNativeSize();
        // The label is the price followed by localized text entry 665.
        m_exchangePriceText.text = m_kindInfo.goodPrice + ChooseTextHandle.getFontContent(665);
    }

    // 界面3 — 礼包相关界面
    private void ShowGift(KindsInfo kindInfo)
    {
        m_kindInfo = kindInfo;
        m_giftBoard.SetActive(true);

        m_titleText.text = m_kindInfo.decribe;
        // One AwardItem clone is made per objList entry; an empty list shows only the title and
        // the description.
        int objectCount = m_kindInfo.objList.Count;
        m_itemPrefab.gameObject.SetActive(false);
        m_desText.text = m_kindInfo.goodDes;
        GameObject os = null;
        for (int i = 0; i < objectCount; i++)
        {
            os = GameObject.Instantiate(m_itemPrefab.gameObject) as GameObject;
            os.SetActive(true);
            os.transform.SetParent(m_grid.transform);
            // Local transform values are reset after parenting so the layout group places each
            // clone at unit scale and zero rotation.
            os.transform.localPosition = Vector3.zero;
            os.transform.localEulerAngles = Vector3.zero;
            os.transform.localScale = Vector3.one;
            os.GetComponent<AwardItem>().UpdateUI(m_kindInfo.objList[i]);
        }
    }

    // 界面4 — 多带运营商界面
    private void ShowThird(KindsInfo kindInfo)
    {
        m_kindInfo = kindInfo;
        m_thirdGo.SetActive(true);

        thirdIconImage.sprite = IconManager.Instance.GetSpriteByImgName(m_kindInfo.preName);
        thirdIconImage.SetNativeSize();
        // Each channel shows its own price; for exchange kinds these prices came from the paired
        // kind in GetOppsiteInfo.
        thirdSmsText.text = m_kindInfo.goodPrice.ToString() + ChooseTextHandle.getFontContent(665);
        thirdAlipayText.text = m_kindInfo.alipayPrice.ToString() + ChooseTextHandle.getFontContent(665);
        thirdWechatText.text = m_kindInfo.wechatPrice.ToString() + ChooseTextHandle.getFontContent(665);
    }

    // 界面5 — 40导购界面
    private void ShowFour(HonorGoods goodsData)
    {
        m_goodsData = goodsData;
        m_preBoard.gameObject.SetActive(false);
        m_giftBoard.SetActive(false);
        m_thirdGo.SetActive(false);

        // The record's GoodsID is cast back to a kind id, so the record and m_kindInfo describe
        // the same goods for CurrencyPay.
        m_kindInfo = BuyManager.GetInstance().GetKindsById((BuyManager.EN_KindType)m_goodsData.GoodsID);
    }

    // 货币兑换
    private void CurrencyPay()
    {
        // The honor balance is checked locally before sending, and the server still decides,
        // replying through OnCurrencyPay. The request asks for one package, with the stored buy
        // count and the unit as money type.
        if (CurrencyManager.Instance.Honor >= m_kindInfo.goodPrice)
        {
            uint cmd = 100014;
            pvp.GameCurrencyBuyPackgeReq msg = new pvp.GameCurrencyBuyPackgeReq();
            msg.packge_info = new pvp.PackgeInfo();
            msg.packge_info.packge_ID = (uint)m_kindInfo.kindId;
            msg.packge_info.packge_num = 1;
            msg.packge_info.cur_buy_num = m_goodsData.CurBuyNumber;
            msg.packge_info.money_type = (uint)m_kindInfo.goodUnit;
            HttpUtility.Instance.HttpRequest(3, false, true, cmd, msg, OnCurrencyPay);
        }
        else
        {
            // Not enough honor shows the custom dialog with text entry 598, the same text as
            // server status 3.
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(598), false, 0, null, null);
        }
    }
    private void OnCurrencyPay(uint cmd, byte[] content)
    {
        pvp.GameCurrencyBuyPackgeRes msg = Network.PackCodec.Deserialize<pvp.GameCurrencyBuyPackgeRes>(content);
        if (msg != null)
        {
            // Statuses other than 0 to 3 show nothing.
            switch (msg.status)
            {
                case 0:
                    // Status 0 is success: the stored buy count is updated, and honor is adjusted
                    // by the server's remaining balance minus the local one so the two match.
                    // Example: local 500 and remaining 380 adds -120.
                    m_goodsData.CurBuyNumber = msg.goods_info.cur_buy_num;
                    CurrencyManager.Instance.AddHonor(msg.remained_money - CurrencyManager.Instance.Honor, AddObjectManager.JunXianAddType.ADD_HONOR_HONORBUY);
                    DataReportManager.instance.CostHonorBuy(m_goodsData.Name);
                    // GoodsType 1 is also reported as a gun purchase.
                    if (m_goodsData.GoodsType == 1)//武器
                    {
                        DataReportManager.instance.BuyGun(m_goodsData.Name, DataReportManager.EN_BUYSOURCE.B_HONOR);
                    }
                    BuyManager.GetInstance().AddObject(m_kindInfo.kindId, DataReportManager.EN_ITEMSOURCE.ITEM_DIALOGOPEN);
                    break;
                case 1:
                    PopUiManager.GetInstance().ShowNetError(msg == null ? -2 : msg.status);
                    break;
                case 2:
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(580), false, 0, null, null);
                    break;
                case 3:
                    PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, ChooseTextHandle.getFontContent(598), false, 0, null, null);
                    break;
            }
        }
    }
}
