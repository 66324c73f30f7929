/*
 * Shows one growUp row, with its diamond payout and level label, and sets its claim button from
 * GrowUpActivity's static progress. GrowUpActivity calls SetData and then UpdateUI, which stores
 * the row index that later lookups into m_isGetReward use. From Awake to OnDestroy the cell
 * listens for MONEY_ACTIVITY_UPDATE_UI, so a join or any collect refreshes all cells.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowUpCell : MonoBehaviour {

    /// <summary>
    /// -1 until UpdateUI assigns the row index.
    /// </summary>
    int m_cellTag = -1;
    int m_level;
    /// <summary>
    /// Kept as an ObscuredInt from the anti-cheat library, like the join cost.
    /// </summary>
    CodeStage.AntiCheat.ObscuredTypes.ObscuredInt m_diamond = 0;
    bool m_isGet;

    Text m_number;
    Text m_info;
    Button m_enter;
    Button m_enterGray;
    GameObject m_objGray1;
    GameObject m_objGray2;


	void Awake () 
    {
        m_number = this.transform.Find("number").GetComponent<Text>();
        m_info = this.transform.Find("info").GetComponent<Text>();
        m_enter = this.transform.Find("enter").GetComponent<Button>();
        m_enterGray = this.transform.Find("enter_gray").GetComponent<Button>();
        m_objGray1 = this.transform.Find("enter_gray/enterTextImg_gray").gameObject;
        m_objGray2 = this.transform.Find("enter_gray/enterTextImg_yes").gameObject;
        m_enterGray.interactable = false;
        vp_GlobalEvent.Register(EventName.MONEY_ACTIVITY_UPDATE_UI, UpdateBtn);
	}
	
	void OnDestroy () 
    {
        vp_GlobalEvent.Unregister(EventName.MONEY_ACTIVITY_UPDATE_UI, UpdateBtn);
	}
 
	void Start () 
    {

	}

    void Update() 
    {

	}

    public void UpdateUI(int tag)
    {
        m_cellTag = tag;
        m_number.text = m_diamond + MoneyActivityConst.str3;
        m_info.text = MoneyActivityConst.str1+ m_level +MoneyActivityConst.str2;
        UpdateBtn();
    } 

    /// <summary>
    /// Before joining every row is gray. After joining, a row whose index is at most m_reward_id
    /// and whose level the player has reached shows the live button, or the gray button with its
    /// second caption once flagged; otherwise it stays gray, e.g. with m_reward_id 1, row 2 stays
    /// gray at any level.
    /// </summary>
    public void UpdateBtn()
    {

        if (GrowUpActivity.m_yet_join == 0)
        {
            m_enter.gameObject.SetActive(false);
            m_enterGray.gameObject.SetActive(true);
            m_objGray1.SetActive(true);
            m_objGray2.SetActive(false);
        }
        else
        {
            if (m_cellTag <= GrowUpActivity.m_reward_id && PlayerDataManager.GetInstance().GetPlayerLevel() >= m_level)
            {
                if (GrowUpActivity.m_isGetReward[m_cellTag] == 0)
                {
                    m_enter.gameObject.SetActive(true);
                    m_enterGray.gameObject.SetActive(false);
                }
                else
                {
                    m_enter.gameObject.SetActive(false);
                    m_enterGray.gameObject.SetActive(true);
                    m_objGray1.SetActive(false);
                    m_objGray2.SetActive(true);
                }
            }
            else
            {
                m_enter.gameObject.SetActive(false);
                m_enterGray.gameObject.SetActive(true);
                m_objGray1.SetActive(true);
                m_objGray2.SetActive(false);
            }

        }
    }

    public void SetData(int level, int diamond)
    {
        m_level = level;
        m_diamond = diamond;
    }

    public void GetReward()
    {
        GrowUpActivity.m_isGetReward[m_cellTag] = 1;
        // Lets the next row unlock; the broadcast below then refreshes that row.
        GrowUpActivity.m_reward_id++;
        MoneyActivitySave.SaveAll();
        PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomGet, ChooseTextHandle.getFontContent(695) + m_diamond + ChooseTextHandle.getFontContent(176));
        UpdateBtn();
        PlayerDataManager.GetInstance().DiamondsChange(m_diamond);
        vp_GlobalEvent.Send(EventName.MONEY_ACTIVITY_UPDATE_UI);
        // Lets the lobby recompute its tip, which depends on the flags just changed.
        vp_GlobalEvent.Send(EventName.CHANGE_MONEY_ACTIVITY_TIPS);
    }
}
