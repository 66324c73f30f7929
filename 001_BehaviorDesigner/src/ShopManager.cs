using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Store screen root that only ties the shared main-menu back event to leaving the store.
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

    void Awake()
    {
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

    }



}
