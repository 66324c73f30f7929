using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

// The notices the SDK pushed for this run (title and text), and the notice boards the lobby opened
// for them, in the same order.
public class NoticeBoardData
{
    public class NoticeData
    {
        public string m_title;
        public string m_content;
        public string m_beginTime;
        public string m_endTime;
    }

    private static NoticeBoardData m_instance = new NoticeBoardData();

    public List<NoticeData> NoticeList = new List<NoticeData>();
    public List<Transform> NoticeBoardList = new List<Transform>();

    public static NoticeBoardData Instance
    {
        get { return m_instance; }
    }

    public void AddNoticeData(JSONNode _node)
    {
        NoticeData data = new NoticeData();
        data.m_title = _node["Title"];
        data.m_content = _node["Content"];
        data.m_beginTime = _node["StartTime"];
        data.m_endTime = _node["Deadline"];
        NoticeList.Add(data);
    }
}
