/*
 * Turns a goods-table row into a KindsInfo, with any sale price from the store list, and sells it.
 * ShopBuy hands real-money goods to SdkManager and charges other goods from the gold, diamond or
 * honor balance before granting their objects through AddObjectManager. Paid orders return through
 * AddObject(string), which also completes a purchase parked by ReturnSuccessBuy when diamonds were
 * short. Bought kinds are flagged in PlayerPrefs, and SupplyProccess delivers the ids queued in
 * SupplyStrList.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static GameDefine;

// The goods of the shop, gift boards and offers (the goods table): paying in gold, diamonds or
// honor is done here, paying real money goes to the SDK, whose success callback grants the goods.
public class BuyManager
{
    // The goods_ID values of the goods table.
    public enum EN_KindType
    {
        e_Null = 0,
        e_SmallGold = 1, e_BigGOld = 2, e_VeryBigGold = 3, e_BigBigGold = 4,
        e_SmallDiamond = 11, e_BigDiamond = 12, e_VeryBigDiamond = 13, e_BigBigDiamond = 14,
        e_GiganticDiamond = 15, e_ColossalDiamond = 16, e_EnormousDiamond = 17,
        e_SmallXunZhang = 21, e_XunZhang = 22, e_ZhiZunXunZhang = 23,
        e_NewBiePre = 31, e_TJPre = 32, e_JJPre = 33, e_BestPre = 34, e_ELITE = 35, e_VIPPre = 36,
        e_CheapGift = 37, e_FireGift = 38, e_TenStarGift = 39, e_NewSpringGift = 40, e_ItemPre = 41,
        e_ReBornPre = 42, e_rocketPre = 43, e_AntitankPre = 44, e_FQGift = 45, e_LQGift = 46, e_GSGift = 47,
        e_DRAGON = 51, e_SVD = 52, e_SixStarSnipe = 53, e_XingHang95 = 54, e_YellowAK47 = 55, e_YellowM82A1 = 56,
        e_RocketProfesser = 57, e_AntitankeProfesser = 58,
        e_GunExchange = 61, e_PB9MKExchange = 62, e_GS48SExchange = 63, e_QS50SExchange = 64,
        e_LQExchange = 65, e_GSExchange = 66, e_FQExchange = 67,
        e_GoldLotteryOnce = 71, e_GoldLotteryTen = 72, e_DiamondLotteryOnce = 73, e_DiamondLotteryTen = 74,
        e_Female = 81, e_Drone3 = 82, e_BaseMater = 83, e_CureBag = 84, e_AvarBomb = 85, e_PVPReborn = 86,
        e_Golden_1_Buy = 91, e_Golden_2_Buy = 92, e_Golden_3_Buy = 93,
        e_EQUIPPART = 101, e_EQUIPALLMAX = 102, e_WEAPONPARTUP = 103, e_DroneDiamondUp = 104, e_DroneRefreshPerk = 105,
    }

    /// <summary>
    /// One goods row as read by GetKindsById; objList holds only the filled object slots.
    /// </summary>
    public struct KindsInfo
    {
        public EN_KindType kindId;
        public int showType;
        public string preName;
        public string decribe;
        public string goodDes;
        public EN_UnitType goodUnit;
        public float goodPrice;
        public float alipayPrice;
        public float wechatPrice;
        public List<ObjectInfo> objList;
    }

    /// <summary>
    /// The reason passed with every cd-key grant in AddObjByCdkey.
    /// </summary>
    private const int CDKEY_REASON = 71;
    private static BuyManager m_instance;
    /// <summary>
    /// Set by ShopBuy before payment starts, so it names the last kind passed to ShopBuy.
    /// </summary>
    public EN_KindType CurBuyKindType = EN_KindType.e_Null;
    // Buy ids the SDK reports as paid but not yet delivered.
    public List<string> SupplyStrList = new List<string>();
    /// <summary>
    /// Sale entries, emptied by HStoreInit and filled by AddHStoreData; GetKindsById takes the
    /// first entry for a kind.
    /// </summary>
    private List<HStoreData> m_hStoreList = new List<HStoreData>();
    // A purchase waiting for diamonds: it is made once a diamond pack has been paid.
    private bool m_hasReturnBuy;
    private KindsInfo m_returnGoods;
    private DataReportManager.EN_ITEMSOURCE m_returnFrom;
    private Action m_returnAction;

    public static BuyManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new BuyManager();
        }
        return m_instance;
    }

    // A good on sale (HStoreData) costs its sale price.
    public KindsInfo GetKindsById(EN_KindType kind)
    {
        CSVReader table = goods.Instance();
        // Rows are keyed by the kind's number as text: e_BigDiamond reads row "12".
        string row = ((int)kind).ToString();
        KindsInfo info = new KindsInfo();
        info.kindId = kind;
        info.showType = table.getIntById(row, "show_type");
        info.preName = table.getById(row, "pre_name");
        info.decribe = table.getById(row, "describe");
        info.goodDes = table.getById(row, "word_describe");
        info.goodUnit = (EN_UnitType)table.getIntById(row, "unit");
        info.goodPrice = table.getFloatById(row, "price");
        info.alipayPrice = table.getFloatById(row, "price_zfb");
        info.wechatPrice = table.getFloatById(row, "price_wx");
        info.objList = new List<ObjectInfo>();
        // There are eight object slots; one whose type is 0 or below is left out, so a row with
        // slots 1 and 2 filled gives a list of two.
        for (int i = 1; i <= 8; i++)
        {
            ObjectInfo obj = new ObjectInfo();
            obj.objectType = (EN_ObjectType)table.getIntById(row, "object_type_" + i);
            obj.objectId = table.getIntById(row, "object_ID_" + i);
            obj.objectNum = table.getIntById(row, "object_nub_" + i);
            if (obj.objectType > 0)
            {
                info.objList.Add(obj);
            }
        }
        HStoreData sale = m_hStoreList.Find(h => h.KindID == kind);
        if (sale != null)
        {
            // Only the listed price changes; the Alipay and WeChat prices stay as the table has
            // them.
            info.goodPrice = sale.SalePrice;
        }
        return info;
    }

    public string GetBuyIdBuKindId(EN_KindType kind)
    {
        return goods.Instance().getById(((int)kind).ToString(), "SDKID");
    }

    public EN_KindType GetKindIdByBuyId(string buyId)
    {
        CSVReader table = goods.Instance();
        for (int i = 0; i < table.num(); i++)
        {
            // The first row whose SDKID equals the id wins; no match gives e_Null.
            if (table.get(i, "SDKID") == buyId)
            {
                return (EN_KindType)table.getInt(i, "goods_ID");
            }
        }
        return EN_KindType.e_Null;
    }

    // The kind whose prices an exchange offer shows.
    public EN_KindType GetOppsiteID(EN_KindType kind)
    {
        switch (kind)
        {
            // The three gun exchanges share e_GunExchange's prices; kinds not listed map to
            // themselves.
            case EN_KindType.e_PB9MKExchange:
            case EN_KindType.e_GS48SExchange:
            case EN_KindType.e_QS50SExchange:
                return EN_KindType.e_GunExchange;
            case EN_KindType.e_LQExchange:
                return EN_KindType.e_LQGift;
            case EN_KindType.e_GSExchange:
                return EN_KindType.e_GSGift;
            case EN_KindType.e_FQExchange:
                return EN_KindType.e_FQGift;
        }
        return kind;
    }

    public void ShopBuy(EN_KindType kind, string posID, EN_PAYMENT payment)
    {
        CurBuyKindType = kind;
        KindsInfo info = GetKindsById(kind);
        // Real-money goods are only handed to the SDK here; their objects arrive through
        // AddObject(string) once payment succeeds.
        if (info.goodUnit == EN_UnitType.UnitRMB)
        {
            SdkManager.GetInstance().Buy(GetBuyIdBuKindId(kind), posID, (int)payment);
        }
        else if (MoneyCheck(info.goodUnit, info.goodPrice))
        {
            CostMoney(info.goodUnit, info.goodPrice);
            AddItem(info, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
        }
        else if (info.goodUnit == EN_UnitType.UnitDiamond)
        {
            // Short of diamonds, a diamond gift board is shown with the price; short of gold, a
            // gold gift board. Short of honor, nothing happens.
            PresentModel.m_isDeficiency = true;
            PopUiManager.GetInstance().ShowDiamondGift(info.goodPrice);
        }
        else if (info.goodUnit == EN_UnitType.UnitGold)
        {
            PresentModel.m_isDeficiency = true;
            PopUiManager.GetInstance().ShowGoldGift();
        }
    }

    public bool MoneyCheck(EN_UnitType unit, float price)
    {
        switch (unit)
        {
            case EN_UnitType.UnitGold:
                // Gold is compared as a whole number, diamonds and honor as the float price.
                return PlayerDataManager.GetInstance().MoneyEnough((int)price);
            case EN_UnitType.UnitDiamond:
                return PlayerDataManager.GetInstance().Diamonds >= price;
            case EN_UnitType.UnitHonor:
                return CurrencyManager.Instance.Honor >= price;
        }
        return false;
    }

    public void CostMoney(EN_UnitType unit, float price)
    {
        switch (unit)
        {
            case EN_UnitType.UnitGold:
                // Gold and diamond prices are cut to whole numbers, so 9.5 costs 9; an unknown
                // unit costs nothing, and no balance is checked here, so MoneyCheck comes first.
                PlayerDataManager.GetInstance().MoneyChange(-(int)price);
                break;
            case EN_UnitType.UnitDiamond:
                PlayerDataManager.GetInstance().DiamondsChange(-(int)price);
                break;
            case EN_UnitType.UnitHonor:
                CurrencyManager.Instance.AddHonor(-price, (int)DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
                break;
        }
    }

    // The SDK's success callback: the paid goods, counted as money spent, then a purchase that
    // waited for these diamonds. Goods the server confirms (net) are kept as an unuploaded order,
    // granted on its answer, and their money is also counted as honor-shop money.
    public void AddObject(string buyId)
    {
        KindsInfo paid = GetKindsById(GetKindIdByBuyId(buyId));
        // A net kind is not granted here but saved as an unuploaded order with PushManager's
        // current buy number.
        bool net = IsNetGoods(paid.kindId);
        if (!net)
        {
            AddItem(paid, DataReportManager.EN_ITEMSOURCE.ITEM_SHOP);
        }
        else
        {
            SaveManager.Instance.SaveUnUploadOrder((uint)paid.kindId, PushManager.Instance.CurInfoBuyNum);
        }
        SaveManager.Instance.AddCostMoney(paid.goodPrice, net);
        // The parked purchase goes through only if the new balance covers its full price;
        // otherwise it stays parked for the next paid order.
        if (m_hasReturnBuy && MoneyCheck(m_returnGoods.goodUnit, m_returnGoods.goodPrice))
        {
            CostMoney(m_returnGoods.goodUnit, m_returnGoods.goodPrice);
            AddItem(m_returnGoods, m_returnFrom);
            if (m_returnAction != null)
            {
                m_returnAction();
            }
            ClearReturnBuy();
        }
    }

    public bool IsNetGoods(EN_KindType kind)
    {
        // Reads the net column of the kind's row; only the value 1 counts.
        return goods.Instance().getIntById(((int)kind).ToString(), "net") == 1;
    }

    public void AddObject(EN_KindType kind, DataReportManager.EN_ITEMSOURCE source)
    {
        AddItem(GetKindsById(kind), source);
    }

    // Grants the goods' objects and remembers that this kind was bought.
    public void AddItem(KindsInfo info, DataReportManager.EN_ITEMSOURCE source)
    {
        AddObjectManager.Instance.AddObjectByObjectInfoList(info.objList, (int)source);
        // The flag key is "Bought" plus the kind's number, such as "Bought12", which
        // IsHavedByKindId reads.
        PlayerPrefs.SetInt("Bought" + (int)info.kindId, 1);
        PlayerPrefs.Save();
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }

    public bool IsHavedByKindId(EN_KindType kind)
    {
        return PlayerPrefs.GetInt("Bought" + (int)kind, 0) == 1;
    }

    public void AddObjByCdkey(EN_ObjectType type, int id, int num)
    {
        ObjectInfo info = new ObjectInfo();
        info.objectType = type;
        info.objectId = id;
        info.objectNum = num;
        AddObjectManager.Instance.AddObjectByObjectInfo(info, CDKEY_REASON);
    }

    public int[] GoodIsHaveWeapon(IEnumerable<ObjectInfo> objList)
    {
        // Weapon ids come back in list order; the array is empty when the goods hold no weapon.
        List<int> weapons = new List<int>();
        foreach (ObjectInfo obj in objList)
        {
            if (obj.objectType == EN_ObjectType.ObjectWeapen)
            {
                weapons.Add(obj.objectId);
            }
        }
        return weapons.ToArray();
    }

    // Keeps the purchase the player lacked diamonds for; the board shows the missing amount.
    public void ReturnSuccessBuy(ref KindsInfo goods, DataReportManager.EN_ITEMSOURCE from, Action action)
    {
        m_hasReturnBuy = true;
        // The struct is copied before its price changes, so the parked purchase keeps the full
        // price.
        m_returnGoods = goods;
        m_returnFrom = from;
        m_returnAction = action;
        // The caller's copy now shows what is missing: a price of 300 with 120 diamonds gives 180,
        // and it never goes below 0.
        goods.goodPrice = Mathf.Max(0, goods.goodPrice - PlayerDataManager.GetInstance().Diamonds);
    }

    public void ClearReturnBuy()
    {
        m_hasReturnBuy = false;
        // The parked goods and source stay stored, but with the flag off AddObject ignores them.
        m_returnAction = null;
    }

    public void HStoreInit()
    {
        // Called before a new sale list is added, so old sale prices stop applying.
        m_hStoreList.Clear();
    }

    public void AddHStoreData(HStoreData data)
    {
        m_hStoreList.Add(data);
    }

    // Delivers the goods of orders the SDK reported paid but undelivered.
    public void SupplyProccess()
    {
        foreach (string buyId in SupplyStrList)
        {
            AddObject(buyId);
        }
        // Cleared only after every queued id has been delivered through AddObject.
        SupplyStrList.Clear();
    }
}
