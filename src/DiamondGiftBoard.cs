/*
 * Diamond gift popup. On Start it pauses the game and shows a notice panel for one real-time
 * second, then swaps to a gift panel listing every shop row of type 1. Each such id becomes a
 * ShopManager.GoodInfor read from the shop table and is handed to a cloned GoodModel in a grid.
 * Closing sends NOT_BUY, resumes the game and destroys the parent. A successful SDK payment
 * resumes and destroys the parent after half a second, and both exits clear
 * GlobalData.m_diamondBoardNoDelay.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DiamondGiftBoard : MonoBehaviour
{
    /// <summary>
    /// Ids of shop rows whose type column is 1, in table order.
    /// </summary>
    List<int> m_goodTypes;
    private List<GoodModel> m_goods;
    public GameObject m_goodPrefab;
    private GridLayoutGroup m_content;
    private Button m_closeButton;
    private GameObject m_noticePanel;
    private GameObject m_giftPanel;
    private bool m_countDown;
    private float m_countTime;

    private void Awake()
    {
        m_goodTypes = new List<int>();
        m_goods = new List<GoodModel>();
        m_content = transform.Find("GiftPanel/Background/ScrollBack/content").GetComponent<GridLayoutGroup>();
        m_closeButton = transform.Find("GiftPanel/CloseButton").GetComponent<Button>();
        m_noticePanel = transform.Find("NoticePanel").gameObject;
        m_giftPanel = transform.Find("GiftPanel").gameObject;
        AddGoods();
        m_closeButton.onClick.AddListener(() =>
        {
            vp_GlobalEvent.Send(EventName.NOT_BUY);
            PauseGameManager.Instance().ResumeGame();
            DestroyImmediate(this.transform.parent.gameObject);
            GlobalData.m_diamondBoardNoDelay = false;
        });

        // Registered in Awake and unregistered in OnDestroy, so payment callbacks stop once the
        // board is gone.
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Register(EventName.SDKPAYHANDLE, OnPayCallBack);
    }

    void Start()
    {
        PauseGameManager.Instance().PauseGame();
        // realtimeSinceStartup advances regardless of Time.timeScale, so the one-second delay runs
        // its course.
        m_countTime = Time.realtimeSinceStartup;
        m_countDown = true;
    }

    void Update()
    {
        if (m_countDown)
        {
            float tempTime = Time.realtimeSinceStartup;
            // Example: started at 10.2 s, the gift panel appears on the first frame at or after
            // 11.2 s, and the check then stops.
            if (tempTime >= m_countTime + 1f)
            {
                m_noticePanel.SetActive(false);
                m_giftPanel.SetActive(true);
                m_countDown = false;
            }
        }
    }

    private void OnDestroy()
    {
        m_closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent<BuyManager.EN_KindType, EN_PAYSTATE>.Unregister(EventName.SDKPAYHANDLE, OnPayCallBack);
    }

    //创建商品
    void AddGoods()
    {

        //----------scv表
        for (int i = 0; i < shop.Instance().num(); i++)
        {
            int goodType = shop.Instance().getInt(i, "type");
            int goodID = shop.Instance().getInt(i, "ID");
            int goods_ID = shop.Instance().getInt(i, "goods_ID");
			if(goodType==1)
			{
				m_goodTypes.Add(goodID);
			}
        }

        // sortID is the position in the filtered list, and that order is also the order of the
        // cells in the grid.
        for (int i = 0; i < m_goodTypes.Count; i++)
        {
            UGoodData data = new UGoodData();
            data.sortID = i;
            data.data = getGoodInforById(m_goodTypes[i]);
            CreateGoodModel(data, m_content.transform, i);
        }
    }

    public void CreateGoodModel(UGoodData good, Transform trParent, int type)
    {
        GameObject go = GameObject.Instantiate(m_goodPrefab) as GameObject;
        // SetParent keeps the world position, so the local position and scale are reset for the
        // grid to lay out the cell.
        go.transform.SetParent(trParent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        GoodModel good1 = go.GetComponent<GoodModel>();
        good1.CreateGood(good.data);
        m_goods.Add(good1);
    }

    public ShopManager.GoodInfor getGoodInforById(int id)
    {
        ShopManager.GoodInfor info = new ShopManager.GoodInfor();
        info.goodId = id;
        // Every field is looked up with the id as a string.
        info.goodType = (GameDefine.EN_GoodType)shop.Instance().getIntById(id.ToString(), "type");
        info.goodName = shop.Instance().getById(id.ToString(), "name");
        info.goodDescribe = shop.Instance().getById(id.ToString(), "describe");
        info.goodIcon = shop.Instance().getById(id.ToString(), "pic");
        info.goodDiscount = shop.Instance().getIntById(id.ToString(), "discount_nub");
        info.goodHaveNum = false;
        // The owned flag, level and star level are fixed values, not read from the table.
        info.goodLv = 1;
        info.starLv = 1;
        info.typeName = shop.Instance().getById(id.ToString(), "wpn_type_describe");
        info.kindsId = (BuyManager.EN_KindType)shop.Instance().getIntById(id.ToString(), "goods_ID");
        info.goodTag = shop.Instance().getIntById(id.ToString(), "shop_type");
        info.maxFire = shop.Instance().getById(id.ToString(), "manjihuoli");
        info.price = shop.Instance().getById(id.ToString(), "price");
        info.dataID = shop.Instance().getById(id.ToString(), "data_ID");
        // A sell_icon value of 1 marks the good as nosell.
        info.nosell = shop.Instance().getIntById(id.ToString(), "sell_icon") == 1 ? true : false;
        info.goodBgName = shop.Instance().getById(id.ToString(), "object_frame");
        info.Description = shop.Instance().getById(id.ToString(), "description");

        return info;
    }


    void OnPayCallBack(BuyManager.EN_KindType arg1, EN_PAYSTATE arg2)
    {
        // Other pay states leave the board open, and the kind argument is not checked.
        if (arg2 == EN_PAYSTATE.PAYSTATE_SUCCESS)
        {
            // Hiding this object at once makes the board vanish while its parent waits 0.5 s to be
            // destroyed.
            this.gameObject.SetActive(false);
            PauseGameManager.Instance().ResumeGame();
            Destroy(this.transform.parent.gameObject,0.5f);
            GlobalData.m_diamondBoardNoDelay = false;
        }
    
    }

}
