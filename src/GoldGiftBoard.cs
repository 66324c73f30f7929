/*
 * Builds a pop-up that lists goods from the shop table, creating one prefab instance per matching
 * row and filling it with that row's columns looked up by ID. Awake finds the child panels, builds
 * the list and wires the close button and the global event, so m_goodPrefab must already be
 * assigned then. Start pauses play and records a real-time mark that Update uses to swap the
 * notice panel for the gift panel. Both close paths resume play, clear
 * GlobalData.m_goldBoardNoDelay and destroy the parent object, whose OnDestroy removes the
 * listeners.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Gold pack board: same pause and one-second notice as the diamond board, but lists shop rows with
/// type 2 and can also be closed by CLOSE_GOLD_GIFT.
/// </summary>
public class GoldGiftBoard : MonoBehaviour
{
    /// <summary>
    /// Holds the "ID" column of each type-2 row, in table order, and is filled once in Awake.
    /// </summary>
    List<int> m_goodTypes;
    private List<GoodModel> m_goods;
    public GameObject m_goodPrefab;
    private GridLayoutGroup m_content;
    private Button m_closeButton;
    private GameObject m_noticePanel;
    private GameObject m_giftPanel;
    /// <summary>
    /// True only from Start until the first Update at least one real second later.
    /// </summary>
    private bool m_countDown;
    private float m_countTime;

    void Awake()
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
            PauseGameManager.Instance().ResumeGame();
            DestroyImmediate(this.transform.parent.gameObject);
            GlobalData.m_goldBoardNoDelay = false;
        });

        // Close runs on the global event too, so a purchase elsewhere can shut the board; it is
        // unregistered in OnDestroy.
        vp_GlobalEvent.Register(EventName.CLOSE_GOLD_GIFT, Close);




    }

    void Start()
    {
        PauseGameManager.Instance().PauseGame();
        // Real time is used because play is paused from Start.
        m_countTime = Time.realtimeSinceStartup;
        m_countDown = true;
    }

    void Update()
    {
        if (m_countDown)
        {
            float tempTime = Time.realtimeSinceStartup;
            // Example: if Start ran at real time 12.3, the gift panel appears on the first frame
            // at or after 13.3.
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
        Debug.Log("+++ GoldGiftBoard.OnDestroy");
        // The video icon shown in OnEnable is hidden here.
        Adunion4Unity.Instance.HiddenVideoIcon();

        m_closeButton.onClick.RemoveAllListeners();
        vp_GlobalEvent.Unregister(EventName.CLOSE_GOLD_GIFT, Close);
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
            if (goodType == 2)
            {
                m_goodTypes.Add(goodID);
            }
        }
        for (int i = 0; i < m_goodTypes.Count; i++)
        {
            UGoodData data = new UGoodData();
            // sortID is the position in m_goodTypes, so the goods keep the shop table's row order.
            data.sortID = i;
            data.data = getGoodInforById(m_goodTypes[i]);
            CreateGoodModel(data, m_content.transform, i);
        }
    }

    /// <summary>
    /// Resets local position and scale after parenting so the grid layout places the copy, then
    /// keeps its GoodModel in m_goods.
    /// </summary>
    public void CreateGoodModel(UGoodData good, Transform trParent, int type)
    {
        GameObject go = GameObject.Instantiate(m_goodPrefab) as GameObject;
        go.transform.SetParent(trParent);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        GoodModel good1 = go.GetComponent<GoodModel>();
        good1.CreateGood(good.data);
        m_goods.Add(good1);
    }

    /// <summary>
    /// Each field is read by the ID as a string, while goodHaveNum, goodLv and starLv are set to
    /// fixed values.
    /// </summary>
    public ShopManager.GoodInfor getGoodInforById(int id)
    {
        ShopManager.GoodInfor info = new ShopManager.GoodInfor();
        info.goodId = id;
        info.goodType = (GameDefine.EN_GoodType)shop.Instance().getIntById(id.ToString(), "type");
        info.goodName = shop.Instance().getById(id.ToString(), "name");
        info.goodDescribe = shop.Instance().getById(id.ToString(), "describe");
        info.goodIcon = shop.Instance().getById(id.ToString(), "pic");
        info.goodDiscount = shop.Instance().getIntById(id.ToString(), "discount_nub");
        info.goodHaveNum = false;
        info.goodLv = 1;
        info.starLv = 1;
        info.typeName = shop.Instance().getById(id.ToString(), "wpn_type_describe");
        info.kindsId = (BuyManager.EN_KindType)shop.Instance().getIntById(id.ToString(), "goods_ID");
        info.goodTag = shop.Instance().getIntById(id.ToString(), "shop_type");
        info.maxFire = shop.Instance().getById(id.ToString(), "manjihuoli");
        info.price = shop.Instance().getById(id.ToString(), "price");
        info.dataID = shop.Instance().getById(id.ToString(), "data_ID");
        // Only a sell_icon of exactly 1 marks the good as nosell.
        info.nosell = shop.Instance().getIntById(id.ToString(), "sell_icon") == 1 ? true : false;
        info.goodBgName = shop.Instance().getById(id.ToString(), "object_frame");
        info.Description = shop.Instance().getById(id.ToString(), "description");

        return info;
    }



    /// <summary>
    /// Hides at once, resumes play and destroys the parent after 0.5 s.
    /// </summary>
    private void Close()
    {
        this.gameObject.SetActive(false);
        PauseGameManager.Instance().ResumeGame();
        // The parent lives on for 0.5 s, so the event is unregistered only then, and another
        // CLOSE_GOLD_GIFT in that window runs Close again.
        Destroy(this.transform.parent.gameObject, 0.5f);
        GlobalData.m_goldBoardNoDelay = false;
    }

    void OnEnable()
    {
        Debug.Log("+++ GoldGiftBoard.OnEnable");
        AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.gold);
    }


}
