/*
 * Shows a paused in-battle offer for one item, which the player can buy with diamonds or get
 * through a rewarded video. Awake caches the panel's child widgets, wires both buttons and
 * subscribes Init to the ITEM_BUY_BOARD global event, so the panel's content arrives by event
 * rather than from the caller. Init maps the item id to a row of the item_shop table, fills the
 * icon, description, count and price from that row, and arms the video reward. Buy and the close
 * button both end in Remove, which undoes the pause that Start set and destroys the popup root.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class BuyItemNotice : MonoBehaviour
{
    private Image m_image;
    private Text m_des;
    private Text m_numT;
    private Text m_priceT;
    private Button m_buyButton;
    private Button m_closeButton;
    /// <summary>
    /// Row key into item_shop, chosen in Init; an item id outside the three handled cases leaves
    /// the previous value (0 on a fresh panel), so that row's data is shown.
    /// </summary>
    private int m_index;
    private int m_itemID;
    private int m_num;
    private int m_price;
    
    private void Awake()
    {
        m_image = transform.Find("PanelBg/shopBoard/content/backImage/itemImage").GetComponent<Image>();
        m_des = transform.Find("PanelBg/shopBoard/content/buyDescribeText").GetComponent<Text>();
        m_numT = transform.Find("PanelBg/shopBoard/content/backImage/NumText").GetComponent<Text>();
        m_priceT = transform.Find("PanelBg/shopBoard/content/price/priceText").GetComponent<Text>();
        m_buyButton = transform.Find("PanelBg/shopBoard/content/shopSure").GetComponent<Button>();
        m_closeButton = transform.Find("PanelBg/shopBoard/backUI/Close").GetComponent<Button>();
        m_buyButton.onClick.AddListener(Buy);
        m_closeButton.onClick.AddListener(Remove);
        // Unregistered in OnDestroy so the global event never reaches a destroyed panel.
        vp_GlobalEvent<GameDefine.itemIDs>.Register(EventName.ITEM_BUY_BOARD, Init);
    }

    private void Start()
    {
        // Paired with ResumeGame in Remove, which both the buy and close paths call.
        PauseGameManager.Instance().PauseGame();
    }

    private void OnDestroy()
    {
        m_buyButton.onClick.RemoveAllListeners();
        m_closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<GameDefine.itemIDs>.Unregister(EventName.ITEM_BUY_BOARD, Init);
    }

    public void Init(GameDefine.itemIDs _id)
    {
        Debug.Log("+++ BuyItemNotice.Init : "+_id);
        // Each case picks the shop row and shows the matching video icon, e.g. E_RPG uses row "1"
        // with the rpg icon.
        switch (_id)
        {
            case GameDefine.itemIDs.E_Grenades:
                m_index = 2;
                AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.grenade);
                break;
            case GameDefine.itemIDs.E_RPG:
                AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.rpg);
                m_index = 1;
                break;
            case GameDefine.itemIDs.E_Cure:
                AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.hp);
                m_index = 3;
                break;
        }

        // The enum value itself is the item id used for the icon and for every grant.
        m_itemID = (int)_id;
        m_image.sprite = IconManager.Instance.GetSpriteOfItemByItemId(m_itemID);
        m_image.SetNativeSize();

        // Count and price are read from the same row as the description, e.g. E_Cure reads row
        // "3".
        m_num = item_shop.Instance().getIntById(m_index.ToString(), "item_number");
        m_price = item_shop.Instance().getIntById(m_index.ToString(), "out_price");
        
        m_des.text = item_shop.Instance().getById(m_index.ToString(), "item_describe");
        m_numT.text = m_num.ToString();
        m_priceT.text = m_price.ToString();

        // The reward grants a fixed 2 of the item, not the row's count, and reads m_itemID when
        // the reward fires rather than now.
        AdVedioCallBack.Instance.SetCallback(new AdVedioCallBack.VideoRewardCallBack(() =>
        {
            var tmpItem = new GameDefine.ObjectInfo();
            tmpItem.objectType = GameDefine.EN_ObjectType.ObjectItem;
            tmpItem.objectNum = 2;
            tmpItem.objectId = m_itemID;
            AddObjectManager.Instance.AddObjectByObjectInfo(tmpItem, (int)ApplyItemSourceType.BATTLE_BOARD);
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        }));
    }

    private void Buy()
    {
        DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_FIGHT;
        // Only the price is passed in; the grant below uses the row's count.
        if (DroneLevelManager.Instance.IsDiamondEnough(m_price))
        {
            var tmpItem = new GameDefine.ObjectInfo();
            tmpItem.objectType = GameDefine.EN_ObjectType.ObjectItem;
            tmpItem.objectNum = m_num;
            tmpItem.objectId = m_itemID;
            AddObjectManager.Instance.AddObjectByObjectInfo(tmpItem, (int)ApplyItemSourceType.BATTLE_BOARD);
            vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
            Remove();
        }
        else
        {
            // The panel is closed and the game resumed before the diamond gift popup opens.
            Remove();
            PopUiManager.GetInstance().ShowDiamondGift(0f);
        }
    }
    private void Remove()
    {
        Debug.Log("+++ BuyItemNotice.Remove");
        Adunion4Unity.Instance.HiddenVideoIcon();
        PauseGameManager.Instance().ResumeGame();
        // Destroys the parent object, so the whole popup goes at once and OnDestroy removes the
        // listeners synchronously.
        DestroyImmediate(transform.parent.gameObject);
    }

    private void aho()
    {
        var tmpItem = new GameDefine.ObjectInfo();
        tmpItem.objectType = GameDefine.EN_ObjectType.ObjectItem;
        tmpItem.objectNum = 2;
        tmpItem.objectId = m_itemID;
        AddObjectManager.Instance.AddObjectByObjectInfo(tmpItem, (int)ApplyItemSourceType.BATTLE_BOARD);
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
    }
    
}
