/*
 * Keeps named countdowns and creates their on-screen views. CountDownCtrl is a lazily created
 * singleton that stores one CountDownData per key. Create loads and places the view prefab and
 * hands it that data, after which the view advances the data each frame. Stop freezes a countdown,
 * while Close marks it over and drops the key; the view still holds the data and hides itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class CountDownData
{
    public float m_curTime;
    public float m_minTime;
    public float m_maxTime;
    public float m_timePercent;

    public bool m_timeOver;
    public bool m_timeStop;

    public CountDownData()
    {
    }

    public CountDownData(float maxTime)
    {
        m_maxTime = maxTime;
        m_curTime = m_maxTime;
        m_minTime = 0;
        // Starts full, with percent at 1 falling toward 0. With max 10, after 2.5 seconds of
        // deltas cur is 7.5 and percent is 0.75.
        m_timePercent = m_curTime / m_maxTime;
        m_timeOver = false;
        m_timeStop = false;
    }

    public void Update(float deltaTime)
    {
        if(m_timeStop)
        {
            return;
        }

        if(m_timeOver)
        {
            return;
        }

        m_curTime -= deltaTime;
        m_timePercent = m_curTime / m_maxTime;

        // cur may end slightly below m_minTime after the last delta. Over is set once, and Update
        // does nothing afterwards.
        if(m_curTime <= m_minTime)
        {
            m_timeOver = true;
        }
    }
}

public class CountDownCtrl
{
    public Dictionary<string, CountDownData> DataDict;
    private static CountDownCtrl m_instance = null;
    private CountDownCtrl()
    {
        DataDict = new Dictionary<string, CountDownData>();
    }

    public static CountDownCtrl Instance
    {
        get
        {
            if(m_instance == null)
            {
                m_instance = new CountDownCtrl();
            }
            return m_instance;
        }
    }

    public CountDownView Create(float cdTime,Vector3 pos,string index)
    {
        GameObject obj = Resources.Load("actor/common/CountDownView") as GameObject;
        obj = GameObject.Instantiate(obj) as GameObject;
        obj.transform.position = pos+new Vector3(0,1.2f,0);
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localScale = new Vector3(0.01f,0.01f,0.01f);
        CountDownView view = obj.GetComponent<CountDownView>();
        // Dictionary.Add throws on a key that is already present, so a key must be closed before
        // it is reused.
        DataDict.Add(index, new CountDownData(cdTime));
        view.Init(DataDict[index]);
        return view;
    }

    public void Stop(string strName)
    {
        CountDownData delData = null;
        if(DataDict.TryGetValue(strName,out delData))
        {
            delData.m_timeStop = true;
        }
    }

    public void StopAll()
    {
        foreach (string strName in DataDict.Keys)
        {
            DataDict[strName].m_timeStop = true;
        }
    }

    public void Close(string strName)
    {
        CountDownData delData = null;
        if (DataDict.TryGetValue(strName, out delData))
        {
            // Marking over before removal lets the view, which keeps its own reference, see the
            // end and deactivate.
            delData.m_timeOver = true;
            DataDict.Remove(strName);
        }
    }

    public void CloseAll()
    {
        foreach (string strName in DataDict.Keys)
        {
            DataDict[strName].m_timeOver = true;
        }
        DataDict.Clear();
    } 
}
