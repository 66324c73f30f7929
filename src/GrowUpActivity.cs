/*
 * Runs a join-once activity whose rows pay out diamonds as the player reaches listed levels, and
 * drives the window that lists them. Awake reads each growUp table row (ids "1" up to num()),
 * instantiates a GrowUpCell for it, stacks the cells and sizes the scroll content. Progress lives
 * in static fields that GrowUpCell reads and changes and MoneyActivitySave writes and restores, so
 * it outlives the window. JoinBtn spends diamonds to set the joined flag, IsShowTips decides
 * whether the lobby tip shows, and the open and close methods swap this window with the money
 * activity window.
 */
using UnityEngine;
using UnityEngine.UI;


public class GrowUpActivity : MonoBehaviour {

    public GameObject m_growUpCell;
    /// <summary>
    /// 0 until JoinBtn sets it to 1; both UpdateBtn methods and IsShowTips branch on these two
    /// values.
    /// </summary>
    public static int m_yet_join = 0;
    /// <summary>
    /// Count of rows collected, raised by GrowUpCell.GetReward; a row is claimable only when its
    /// index is at most this, so rows unlock in order.
    /// </summary>
    public static int m_reward_id = 0;

    /// <summary>
    /// One flag per table row, indexed by the cell's row index (row id minus one): 0 not collected,
    /// 1 collected.
    /// </summary>
    public static int[] m_isGetReward = new int[growUp.Instance().num()];
    private GameObject m_enter;
    private GameObject m_enterGray;

    private UnityEngine.UI.Button m_enterGrayBtn;

    private GameObject m_objGray1;
    private GameObject m_objGray2;

    private RectTransform m_rt;
    /// <summary>
    /// Blocks a second copy of the window; CloseWealthActivity clears it.
    /// </summary>
    private static bool m_isOpen = false;
    // From the table, so the lobby's tip can be read before the window first opens.
    private static int m_size = growUp.Instance().num();

	void Awake () 
    {
        m_rt = this.transform.Find("growUpCanvas/moneyBoard/Scoll/Content").GetComponent<RectTransform>();
        m_objGray1 = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg").gameObject;
        m_objGray2 = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray/enterTextImg_yes").gameObject;
        m_size = growUp.Instance().num();
        m_enter = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter").gameObject;
        m_enterGray = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray").gameObject;
        m_enterGrayBtn = this.transform.Find("growUpCanvas/moneyBoard/btnImage/enter_gray").GetComponent<UnityEngine.UI.Button>();
        m_enterGrayBtn.interactable = false;
        Transform content = this.transform.Find("growUpCanvas/moneyBoard/Scoll/Content");
        int margin = 79;

        for (int i = 0; i < m_size;++i )
        {
            int level = growUp.Instance().getIntById((i + 1).ToString(), "level");
            int award = growUp.Instance().getIntById((i + 1).ToString(), "award");
            // Centres the stack on zero with 79 units per row; with 5 rows, (79*4)/2 = 158 gives
            // 158, 79, 0, -79, -158, while integer division puts an even count slightly off
            // centre, e.g. 4 rows start at 118.
            int pos_y = ((margin * (m_size - 1)) / 2) + (-margin * i);
            Vector3 pos = new Vector3(0f, pos_y, 0f);
            GameObject cell = Instantiate(m_growUpCell, pos, Quaternion.identity) as GameObject;
            GrowUpCell data = cell.GetComponent<GrowUpCell>();
            data.SetData(level, award);
            data.UpdateUI(i);
            // With worldPositionStays false, pos becomes the local position inside Content.
            cell.transform.SetParent(content, false);
        }

        // Content is one margin per row tall, e.g. 5 rows give 395, so the scroll range covers
        // every cell.
        m_rt.sizeDelta = new Vector2(m_rt.sizeDelta.x, margin * m_size);
	}
	
    void OnDestroy()
    {

    }

	void Start () 
    {
        UpdateBtn();
	}

    /// <summary>
    /// Not joined with m_rmb at least 1 shows the live join button; not joined without it shows the
    /// gray button with its first caption; joined shows the gray button with its second caption.
    /// </summary>
    public void UpdateBtn()
    {
        if (m_yet_join == 0)
        {
            if (IsCanBuy())
            {
                m_enter.SetActive(true);
                m_enterGray.SetActive(false);
            }
            else
            {
                m_enter.SetActive(false);
                m_enterGray.SetActive(true);
                m_objGray1.SetActive(true);
                m_objGray2.SetActive(false);
            }
        }
        else
        {
            m_enter.SetActive(false);
            m_enterGray.SetActive(true);
            m_objGray1.SetActive(false);
            m_objGray2.SetActive(true);
        }
    }
 
    public static void OpenWealthActivity()
    {
        if (!m_isOpen)
        {
            MoneyActivityChange.m_moneyActivity.SetActive(false);
            m_isOpen = true;
            GameObject go = Instantiate(Resources.Load("MoneyActivity/growUpActivity"), Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "growUpActivity";
        }
    }

    public void CloseWealthActivity()
    {
        m_isOpen = false;
        // Finds the window by the name set when it was opened.
        Destroy(GameObject.Find("growUpActivity"));
        MoneyActivityChange.m_moneyActivity.SetActive(true);
    }

    public static bool IsCanBuy()
    {
        if (MoneyActivityChange.m_rmb >= 1)
        {
            return true;
        }
        return false;
    }

    public static bool IsCanDiamonds()
    {
        if (PlayerDataManager.GetInstance().Diamonds >= MoneyActivityConst.GROWUP_JOIN_DIAMOND)
            return true;
        else
            return false;

    }

    /// <summary>
    /// Without enough diamonds this only flags the shortfall and opens the diamond popup, leaving
    /// the join state untouched.
    /// </summary>
    public void JoinBtn()
    {
        if (!IsCanDiamonds())
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEALTHACTIVITY;

            PopUiManager.GetInstance().ShowBigDiamond();
            return;
        }

        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(694));

            m_yet_join = 1;
            MoneyActivitySave.SaveAll();
            // Each GrowUpCell listens for this event and re-evaluates its button against the new
            // join flag.
            vp_GlobalEvent.Send(EventName.MONEY_ACTIVITY_UPDATE_UI);
            PlayerDataManager.GetInstance().DiamondsChange(-MoneyActivityConst.GROWUP_JOIN_DIAMOND);
            UpdateBtn();
            vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);

    }

    /// <summary>
    /// True when a join is possible, or when joined and some unlocked row is reached but
    /// uncollected; e.g. with m_reward_id 2, rows 0 and 1 collected and row 2 needing level 20, a
    /// level 25 player gets true.
    /// </summary>
    public static bool IsShowTips()
    {
        if (m_yet_join == 0 && IsCanBuy())
        {
            return true;
        }
        else if (m_yet_join == 1)
        {
            for (int i = 0; i < m_size; ++i)
            {
                int level = growUp.Instance().getIntById((i + 1).ToString(), "level");
                if (i <= m_reward_id && PlayerDataManager.GetInstance().GetPlayerLevel() >= level && m_isGetReward[i] == 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
