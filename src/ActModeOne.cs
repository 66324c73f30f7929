/*
 * Builds a scrolling list of chapter rows for activity mode 1 and fills it from an activity
 * record. Awake finds the date label and the row template, then Create reads the mode's task
 * config and clones the template once per pair of tasks. Refresh later writes the activity's date
 * range and gives each row the activity and its index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ActModeOne : UIActMode
{
    Text m_timeText;
    Transform m_grid;
    UIChapterItem m_item;

    List<UIChapterItem> m_chapters = null;
    public override void Awake()
    {
        base.Awake();
        m_modeID = 1;

        m_timeText = m_trans.Find("TimeText").GetComponent<Text>();
        m_grid = m_trans.Find("ScrollRect/Grid");
        m_item = m_trans.Find("ScrollRect/Grid/ChapterItem").GetComponent<UIChapterItem>();

        Create();
    }

    public void Create()
    {
        ST_ACTTASK[] tasks = UDActMgr.Instance.GetConfig(m_modeID);

        m_chapters = new List<UIChapterItem>();
        // Integer division pairs tasks into chapters: 7 tasks give 3 rows, and an odd last task
        // gets no row.
        for (int i = 0; i < tasks.Length / 2; i++)
        {
            CreateChapterItem();
        }
    }

    void CreateChapterItem()
    {
        GameObject go = Instantiate(m_item.gameObject) as GameObject;
        go.transform.SetParent(m_grid);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.SetActive(true);
        UIChapterItem chapterItem = go.GetComponent<UIChapterItem>();

        m_chapters.Add(chapterItem);
    }

    public void Refresh(UDAct act)
    {
        m_timeText.text = string.Format("{0:yyyy-MM-dd} - {1:yyyy-MM-dd}", System.Convert.ToDateTime(act.m_beginTime), System.Convert.ToDateTime(act.m_endTime));

        for (int i = 0; i < m_chapters.Count; i++)
        {
            m_chapters[i].Refresh(act, i);
        }
    }
}
