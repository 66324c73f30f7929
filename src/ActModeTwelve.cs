using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel for mode 12. It has one UIOneTaskItem row per configured task, under a shared date range.
/// </summary>
public class ActModeTwelve : UIActMode
{
    Text m_timeText;
    Transform m_grid;
    UIOneTaskItem m_item;

    List<UIOneTaskItem> m_taskList = null;
    public override void Awake()
    {
        base.Awake();
        m_modeID = 12;

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/UIOneTaskItem").GetComponent<UIOneTaskItem>();

        // Create must run after m_item is found, because every row is cloned from that template.
        Create();
    }

    public void Create()
    {
        ST_ACTTASK[] tasks = UDActMgr.Instance.GetConfig(m_modeID);

        m_taskList = new List<UIOneTaskItem>();
        // One row per task. An empty config leaves the grid empty.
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
        go.SetActive(true);
        UIOneTaskItem taskItem = go.GetComponent<UIOneTaskItem>();

        m_taskList.Add(taskItem);
    }

    public void Refresh(UDAct act)
    {
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", System.Convert.ToDateTime(act.m_beginTime), System.Convert.ToDateTime(act.m_endTime));

        // Row i is refreshed with index i, so the row count and order come from Create.
        for (int i = 0; i < m_taskList.Count; i++)
        {
            m_taskList[i].Refresh(act, i);
        }
    }
}
