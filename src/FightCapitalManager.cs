/*
 * Shows the player's fight capital in a Text. When a FIGHTNUMCHANGE global event reports a new
 * value, it rolls the displayed number toward that value in steps while an up or down arrow sprite
 * is shown. Start reads the value once. ChangeFightVisible records the target and starts a
 * repeating UpdateFightNum, which moves m_curFightNum and hides the arrow once it equals
 * m_newFightNum.
 */
using UnityEngine;
using UnityEngine.UI;

public class FightCapitalManager : MonoBehaviour
{
    public Sprite m_addPic;
    public Sprite m_minPic;

    /// <summary>
    /// Target value the roll moves toward; m_curFightNum is the value currently on screen.
    /// </summary>
    private int m_newFightNum;

    private int m_curFightNum;

    private Text m_valueNum;
    private GameObject m_fightStatus;

    void Awake()
    {
        m_valueNum = transform.Find("valueNum").GetComponent<Text>();
        m_fightStatus = transform.Find("fightStatus").gameObject;
    }

    void OnEnable()
    {
        vp_GlobalEvent.Register(EventName.FIGHTNUMCHANGE, ChangeFightVisible);
    }

    void Start()
    {
        RefreshFightVisible();
    }

    void OnDisable()
    {
        vp_GlobalEvent.Unregister(EventName.FIGHTNUMCHANGE, ChangeFightVisible);
    }

    void RefreshFightVisible()
    {
        m_curFightNum = PVP_PublicMethod.GetFightCapital();
        m_valueNum.text = m_curFightNum.ToString();
    }

    void ChangeFightVisible()
    {
        m_newFightNum = PVP_PublicMethod.GetFightCapital();
        // The arrow sprite is picked from the direction of change at the moment of the event.
        if (m_curFightNum != m_newFightNum)
        {
            if (m_curFightNum > m_newFightNum)
            {
                m_fightStatus.GetComponent<Image>().sprite = m_minPic;
                m_fightStatus.SetActive(true);
            }
            else if (m_curFightNum < m_newFightNum)
            {
                m_fightStatus.GetComponent<Image>().sprite = m_addPic;
                m_fightStatus.SetActive(true);
            }
            // If the roll is already running, only the target changes, and the running loop picks
            // up the new m_newFightNum on its next tick.
            if (!IsInvoking("UpdateFightNum"))
            {
                InvokeRepeating("UpdateFightNum", 0.01f, 0.05f);
            }
        }
    }

    void UpdateFightNum()
    {
        if (m_curFightNum != m_newFightNum)
        {
            int temp;
            // Step size shrinks with the remaining gap, and each step is smaller than the gap it
            // is used for, so the value lands exactly on the target. From 0 to 12000 it adds 5000
            // once, then 500 per tick while the gap is above 1000, and so on down to steps of 1.
            if (Mathf.Abs(m_newFightNum - m_curFightNum) > 10000)
            {
                temp = 5000;
            }
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 1000)
            {
                temp = 500;
            }
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 100)
            {
                temp = 50;
            }
            else if (Mathf.Abs(m_newFightNum - m_curFightNum) > 10)
            {
                temp = 5;
            }
            else
            {
                temp = 1;
            }
            if (m_curFightNum < m_newFightNum)
            {
                m_curFightNum += temp;
            }
            else
            {
                m_curFightNum -= temp;
            }
            m_valueNum.text = m_curFightNum.ToString();
        }
        else
        {
            CancelInvoke("UpdateFightNum");
            m_fightStatus.SetActive(false);
        }
    }
}
