/*
 * Fetches the current time from a time server as a plain-text number and stores it in
 * NetTimeManager. Three global events each start a request that is answered on its own event.
 * GETNETTIME runs IGetData and answers on GETNETTIMERESULT. ENERGYNETTIME runs IGetTimeData and
 * answers on RETURNENERGYTIME. GET_ENERGY_TIME runs IGetEnergyTimeData and answers on
 * CAN_GET_ENERGY, passing the caller's object back. Only the first path is guarded by
 * m_isRequesting and an 8-second timeout, and only it uses the shared loading board.
 */
using UnityEngine;
using System.Collections;
using System;

public class GetNetTime : MonoBehaviour
{
    //网络时间地址
    private string m_url = ServerAdress.Local("http://nettime.example") + ":8091/";
    private bool m_isRequesting = false;
    private bool m_isShowLoading;
    private GameObject loading;

	void OnEnable () {
        vp_GlobalEvent<bool>.Register(EventName.GETNETTIME, GetNewTime);
        vp_GlobalEvent<bool>.Register(EventName.ENERGYNETTIME, GetEnergyTime);
        vp_GlobalEvent<bool,object>.Register(EventName.GET_ENERGY_TIME, OnRequestNetTime);
	}
	void OnDisable () {
        vp_GlobalEvent<bool>.Unregister(EventName.GETNETTIME, GetNewTime);
        vp_GlobalEvent<bool>.Unregister(EventName.ENERGYNETTIME, GetEnergyTime);
        vp_GlobalEvent<bool, object>.Unregister(EventName.GET_ENERGY_TIME, OnRequestNetTime);
	}

    
    private void GetNewTime(bool isShowLoading = true)
    {
        // A second call while a request is pending is dropped, so only one IGetData runs at a
        // time.
        if (m_isRequesting)
            return;
        m_isShowLoading = isShowLoading;
        StartCoroutine(IGetData());
    }

    private void GetEnergyTime(bool arg1 = false)
    {
        // Starts a request even while one is pending. In that case it only leaves m_isShowLoading
        // unchanged.
        if (!m_isRequesting)
            m_isShowLoading = arg1;
        StartCoroutine(IGetTimeData());
    }

    IEnumerator IGetData()
    {
        m_isRequesting = true;
        // If no reply comes within 8 seconds, closeLoading reports failure, clears m_isRequesting
        // and removes the board.
        TimerUtil.In(8.0f, closeLoading);
        if (m_isShowLoading)
        {
            loading =  Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
        }
        
        WWW www = new WWW(m_url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        }
        else
        {
            string str = www.text;
            int num;
            // A reply arriving after the timeout finds m_isRequesting already false and reports
            // failure again. The text is read as whole seconds added to a base of 08:00 on the
            // epoch day, so "3600" gives 09:00 on that day. Text outside the int range fails to
            // parse and reports failure.
            if (str.CompareTo(string.Empty) != 0 && m_isRequesting && int.TryParse(str, out num))
            {
                DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                dt = dt.AddSeconds(num);
                NetTimeManager.Instance.m_netTime = dt;
                vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, true);
            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
            }
        }

        // Cancels the pending timeout by its name before clearing the flag and removing the board.
        TimerUtil.CancelAll("closeLoading");
        m_isRequesting = false;
        if (m_isShowLoading)
        {
            DestroyImmediate(loading);
        }
    }

    public void closeLoading()
    {
        vp_GlobalEvent<bool>.Send(EventName.GETNETTIMERESULT, false);
        m_isRequesting = false;
        if (m_isShowLoading)
        {
            DestroyImmediate(loading);
        }
    }
    IEnumerator IGetTimeData()
    {
        // There is no in-flight guard or loading board here, so every call makes its own request.
        WWW www = new WWW(m_url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, false);
        }
        else
        {
            string str = www.text;
            int num;
            if (str.CompareTo(string.Empty) != 0 && int.TryParse(str, out num))
            {
                DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                dt = dt.AddSeconds(num);
                NetTimeManager.Instance.m_netTime = dt;
                vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, true);
            }
            else
            {
                vp_GlobalEvent<bool>.Send(EventName.RETURNENERGYTIME, false);
            }
        }
    }

    private void OnRequestNetTime(bool arg1, object obj)
    {
        StartCoroutine(IGetEnergyTimeData(arg1,obj));
    }

    IEnumerator IGetEnergyTimeData(bool showLoading,object obj)
    {
        // Its own board, so a net-time request in flight keeps the one it opened.
        GameObject loading = null;
        if (showLoading)
        {
            loading = Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
        }

        WWW www = new WWW(m_url);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            // On failure the caller still gets its object back, with DateTime.Now as the time.
            vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, false,DateTime.Now,obj);
        }
        else
        {
            string str = www.text;
            int num;
            if (str.CompareTo(string.Empty) != 0 && int.TryParse(str, out num))
            {
                DateTime dt = new DateTime(1970, 1, 1, 8, 0, 0);
                dt = dt.AddSeconds(num);
                NetTimeManager.Instance.m_netTime = dt;
                vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, true, dt,obj);
            }
            else
            {
                vp_GlobalEvent<bool, DateTime, object>.Send(EventName.CAN_GET_ENERGY, false, DateTime.Now, obj);
            }
        }

        if (showLoading)
        {
            DestroyImmediate(loading);
        }
    }
}
