/*
 * Builds a list of task rows for activity mode 6 and fills it from an activity record. Awake finds
 * the labels and the row template under the scroll grid and immediately calls Create, which reads
 * the mode's task config at that moment. Refresh fills the date range, title and tips and
 * refreshes each row with the activity and its index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActModeSix : UIActMode
{
    UnityEngine.UI.Text m_timeText;
    UnityEngine.UI.Text m_titleText;
    UnityEngine.UI.Text m_tipText;
    Transform m_grid;
    UITaskItem m_item;

    List<UITaskItem> m_taskList = null;
    public override void Awake()
    {
        base.Awake();
        m_modeID = 6;

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_tipText = m_trans.Find("TipsText").GetComponent<Text>();
        m_titleText = m_trans.Find("TitleText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/TaskItem").GetComponent<UITaskItem>();

        Create();
    }

    public void Create()
    {
        ST_ACTTASK[] tasks = UDActMgr.Instance.GetConfig(m_modeID);

        m_taskList = new List<UITaskItem>();
        for (int i = 0; i < tasks.Length; i++)
        {
            CreateTaskItem();
        }
    }

    void CreateTaskItem()
    {
        GameObject go = Instantiate(m_item.gameObject) as GameObject;
        go.transform.SetParent(m_grid);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        // Instantiate copies the template's active flag, so the clone is switched on explicitly;
        // the template itself stays in the grid untouched.
        go.SetActive(true);
        UITaskItem taskItem = go.GetComponent<UITaskItem>();

        m_taskList.Add(taskItem);
    }

    public void Refresh(UDAct act)
    {
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", System.Convert.ToDateTime(act.m_beginTime), System.Convert.ToDateTime(act.m_endTime));
        m_titleText.text = act.m_title;
        m_tipText.text = act.m_tips;

        for (int i = 0; i < m_taskList.Count; i++)
        {
            m_taskList[i].Refresh(act, i);
        }
    }
}
