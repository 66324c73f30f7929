/*
 * Shows a confirm-to-buy popup for one item priced in diamonds. Start finds its text and image
 * widgets by name, reads the player's IsPopBuyUI preference, then initData loads the item from the
 * items and item_use tables and UpDateUI displays it. The confirm button runs BuyClick: with too
 * few diamonds it offers a diamond gift containing the item, and otherwise it grants the item and
 * charges its price directly. Both paths close the popup through RemoveSelf.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class BuyItemTips : MonoBehaviour
{
    /// <summary>
    /// Config values for the offered item; display and purchase use its id, count, description,
    /// price and image name.
    /// </summary>
    public struct ItemData
    {
        public int m_ID;
        public int m_Type;
        public int m_Qulity;
        public int m_Num;
        public string m_Name;
        public string m_Des;
        public int m_PriceType;
        public int m_Price;
        public string m_Image;
    };

    Text m_tDescribe;
    Text m_tNum;
    Text m_tPrice;

    Image m_iCheckImage;
    Image m_iImage;
    /// <summary>
    /// Mirrors the player's IsPopBuyUI preference and is written back on every toggle.
    /// </summary>
    bool m_IsCheckClick;
    private ArgCallback m_ArgCallBack;
    private Callback m_CallBack;
    private ItemData m_item;
    public delegate void ArgCallback(object args);
    public delegate void Callback();
    private void Awake()
    {
        // A target event, so only sends aimed at this popup's own object reach CreateBuyTips.
        vp_TargetEvent<ItemData>.Register(gameObject, "CreateBuyTips", CreateBuyTips);
    }

    private void OnDestroy()
    {
        vp_TargetEvent<ItemData>.Unregister(gameObject, "CreateBuyTips", CreateBuyTips);
    }

    /// <summary>
    /// Stores the sent item; initData later overwrites the id and the fields it reads from the
    /// tables.
    /// </summary>
    void CreateBuyTips(ItemData _item)
    {
        m_item = _item;
    }
    // Use this for initialization
    void Start()
    {
        // GameObject.Find searches the whole scene, not this popup, and returns the first active
        // object with that name.
        Transform tTextDescribe = GameObject.Find("buyDescribeText").transform;
        m_tDescribe = tTextDescribe.GetComponent<Text>();

        Transform tTextNum = GameObject.Find("NumText").transform;
        m_tNum = tTextNum.GetComponent<Text>();

        Transform tTextPrice = GameObject.Find("priceText").transform;
        m_tPrice = tTextPrice.GetComponent<Text>();

        Transform tItemImage = GameObject.Find("itemImage").transform;
        m_iImage = tItemImage.GetComponent<Image>();

        m_IsCheckClick = PlayerDataManager.GetInstance().IsPopBuyUI;

        initData();
    }

    void initData()
    {
       
        // Every lookup is keyed by the id's string form; the image name comes from items, the
        // other fields from item_use.
        m_item.m_ID = 901;
        m_item.m_Image = items.Instance().getById(m_item.m_ID.ToString(),"items_pic");
        m_item.m_Des = item_use.Instance().getById(m_item.m_ID.ToString(), "item_describe");
        m_item.m_Num = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_nub");
        m_item.m_Name = item_use.Instance().getById(m_item.m_ID.ToString(), "item_name");
        m_item.m_Price = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_price");
        m_item.m_Type = item_use.Instance().getIntById(m_item.m_ID.ToString(), "item_type");
        // Relies on the widget references Start sets, so initData must run after those lookups.
        UpDateUI();

    }
    /// <summary>
    /// 确定按钮
    /// </summary>
    public void OnClick()
    {
        BuyClick();
    }

    private void BuyClick()
    {
        // A balance equal to the price counts as enough, e.g. 50 diamonds for a price of 50 buys
        // directly, while 30 opens the gift offer.
        if (PlayerDataManager.GetInstance().Diamonds  < m_item.m_Price)
        {
            List<GameDefine.ObjectInfo> tempObjs = new List<GameDefine.ObjectInfo>();
            GameDefine.ObjectInfo tempInfo = new GameDefine.ObjectInfo();
            tempInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
            tempInfo.objectId = m_item.m_ID;
            tempInfo.objectNum = m_item.m_Num;
            tempObjs.Add(tempInfo);
            // The offer bundles this item and count, priced in diamonds at the item's price.
            BuyManager.KindsInfo presentKin = new BuyManager.KindsInfo();
            presentKin.goodUnit = GameDefine.EN_UnitType.UnitDiamond;
            presentKin.goodPrice = (float)m_item.m_Price;
            presentKin.objList = tempObjs;
            presentKin.kindId = BuyManager.EN_KindType.e_AvarBomb;
            PresentModel.m_isDeficiency = true;//是因为余额不足而弹出钻石礼包的
            // SuccessBuy only sends a global event and touches no fields, so it can be handed on
            // although the popup is removed on the next line.
            PopUiManager.GetInstance().ShowDiamondGift(ref presentKin, DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT, SuccessBuy);
            RemoveSelf();
        }
        else
        {
            // BUYITEMS goes out before the item is added and the diamonds deducted, so listeners
            // run before those changes.
            SuccessBuy();
            GameDefine.ObjectInfo tempInfo = new GameDefine.ObjectInfo();
            tempInfo.objectType = GameDefine.EN_ObjectType.ObjectItem;
            tempInfo.objectId = m_item.m_ID;
            tempInfo.objectNum = m_item.m_Num;
            AddObjectManager.Instance.AddObjectByObjectInfo(tempInfo, (int)ApplyItemSourceType.BATTLE_BOARD);
            // The price is passed as a negative change, e.g. 50 becomes -50.
            PlayerDataManager.GetInstance().DiamondsChange(-(m_item.m_Price));//更新玩家钻石
            // The reported balance is read after the deduction, so it is the remaining amount.
            DataReportManager.instance.useDiamond(BuyManager.EN_KindType.e_AvarBomb, m_item.m_Price, (int)PlayerDataManager.GetInstance().Diamonds);
            RemoveSelf();
        }
    }
   /// <summary>
   /// 购买成功后事件
   /// </summary>
    void SuccessBuy()
    {
        vp_GlobalEvent.Send(EventName.BUYITEMS);
    }
    /// <summary>
    /// 复选框点击事件
    /// </summary>
    public void OnCheckClick()
    {
        // The flipped value is saved to the player data at once, even before any UI refresh.
        m_IsCheckClick = !m_IsCheckClick;
        PlayerDataManager.GetInstance().IsPopBuyUI = m_IsCheckClick;
        if (!m_iCheckImage) return;
        UpDateUI();
    }
    void UpDateUI()
    {
        m_tDescribe.text = m_item.m_Des.ToString();//描述
        m_tNum.text = m_item.m_Num.ToString();//物品数量
        m_tPrice.text = m_item.m_Price.ToString();//所需钻石数量
        m_iImage.sprite = IconManager.Instance.GetSpriteByImgName(m_item.m_Image);
    }
    /// <summary>
    /// 移除弹窗并播放按钮音效
    /// </summary>
    public void RemoveSelf()
    {
        // Removes the parent object through PopUiManager and then plays the button sound.
        PopUiManager.GetInstance().RemovePopUI(transform.parent.gameObject);
        AudioMusicManager.PlayEffectByID("UI_button");
    }



}
