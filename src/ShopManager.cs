using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// The store's pages allScoll/scoll1..5: a GoodModel card per row of the shop table on the page of
/// the row's type. SCOLLCLICK and LOCATIONGOODS hand a page's content to DragEvent; the
/// main-menu back event leaves the store.
/// </summary>
public class ShopManager : MonoBehaviour
{
    /// <summary>
    /// One store item as shown in the store, with display text, price, discount, level and kind.
    /// </summary>
    public struct GoodInfor
    {
        public int goodId;
        public GameDefine.EN_GoodType goodType;
        public string goodName;
        public string goodDescribe;
        public string goodIcon;
        public int goodDiscount;
        public bool goodHaveNum;
        public int goodLv;
        public int starLv;
        public BuyManager.EN_KindType kindsId;
        public string typeName;
        public string maxFire;
        public string price;
        public int goodTag;
        public string dataID;
        public bool nosell;
        public string goodBgName;
        public string Description;
    }
    private GoodInfor m_goodInfo;
    public GameObject m_goodPrefab;
    private DragEvent m_dragEvent;

    void Awake()
    {
        m_dragEvent = GetComponentInChildren<DragEvent>();
        CSVReader table = shop.Instance();
        for (int i = 0; i < table.num(); i++)
        {
            m_goodInfo = new GoodInfor();
            m_goodInfo.goodId = table.getInt(i, "ID");
            m_goodInfo.goodType = (GameDefine.EN_GoodType)table.getInt(i, "type");
            m_goodInfo.goodName = table.get(i, "name");
            m_goodInfo.goodDescribe = table.get(i, "describe");
            m_goodInfo.goodIcon = table.get(i, "pic");
            m_goodInfo.goodBgName = table.get(i, "object_frame");
            m_goodInfo.price = table.get(i, "price");
            m_goodInfo.kindsId = (BuyManager.EN_KindType)table.getInt(i, "goods_ID");
            GameObject go = GameObject.Instantiate(m_goodPrefab) as GameObject;
            go.transform.SetParent(GetPage((int)m_goodInfo.goodType).Find("content"));
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            go.GetComponent<GoodModel>().CreateGood(m_goodInfo);
        }
        vp_GlobalEvent<int>.Register(EventName.SCOLLCLICK, ShowPage);
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Register(EventName.LOCATIONGOODS, LocationGoods);
    }

    void Start()
    {
    }



    private void OnEnable()
    {
        // Registered per enable and removed in OnDisable, so a hidden store never answers the back
        // event.
        vp_TargetEvent.Register(transform, EventName.MAINMENUBACK, backFromShop);
    }
    void OnDisable()
    {
        vp_TargetEvent.Unregister(transform, EventName.MAINMENUBACK, backFromShop);
    }
    void backFromShop()
    {
        MainFunc.back();
    }
    void OnDestroy()
    {
        vp_GlobalEvent<int>.Unregister(EventName.SCOLLCLICK, ShowPage);
        vp_GlobalEvent<int, BuyManager.EN_KindType>.Unregister(EventName.LOCATIONGOODS, LocationGoods);
    }

    Transform GetPage(int type)
    {
        return transform.Find("allScoll/scoll" + type);
    }

    // The page of the good type becomes the one DragEvent pages; every page stays shown.
    void ShowPage(int type)
    {
        vp_TargetEvent<GameDefine.EN_GoodType>.Send(m_dragEvent.transform, EventName.CURRENTSHOPCONTENT, (GameDefine.EN_GoodType)type);
    }

    // The page of the good's type holds the good.
    void LocationGoods(int type, BuyManager.EN_KindType kind)
    {
        ShowPage(type);
    }



}
