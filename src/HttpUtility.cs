using System;
using BestHTTP;
using Network;
using UnityEngine;

// Requests to the game server. A message travels as its packet (PackCodec) in Base64, encrypted;
// the answer comes back compressed and encrypted, with one extra byte at the end.
public class HttpUtility
{
    public enum EN_HTTPTYPE
    {
        e_gettime = 3,
    }

    static HttpUtility m_instance;
    public static HttpUtility Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new HttpUtility();
            }
            return m_instance;
        }
    }

    GameObject m_loading;

    // type SS_TYPE.ACTIVITY goes to the activity server, any other (SS_TYPE.GAME or an
    // httpRequestSource) to the game server. The callback gets the answer's command and message, or
    // the request's command and null when the request failed.
    public void HttpRequest(uint type, bool showError, bool showLoading, uint cmd, object msg, Action<uint, byte[]> callback)
    {
        string address = type == SS_TYPE.ACTIVITY ? ServerAdress.EndlessMarchAddress : ServerAdress.PVPAddress;
        NetWorkUtil.Log("request " + cmd + " (" + type + ") to " + address);
        if (showLoading)
        {
            ShowLoading();
        }
        HTTPRequest request = new HTTPRequest(new Uri(address), HTTPMethods.Post, (req, response) =>
        {
            if (showLoading)
            {
                RemoveLoading();
            }
            uint rspCmd = cmd;
            byte[] content = null;
            if (response != null && response.IsSuccess)
            {
                try
                {
                    content = PackCodec.Unpack(ServerAdress.Uncompress(ServerAdress.DataDecode(response.Data)), out rspCmd);
                }
                catch (Exception e)
                {
                    NetWorkUtil.Log("bad answer to " + cmd + ": " + e.Message);
                }
            }
            if (content == null && showError)
            {
                PopUiManager.GetInstance().ShowNetError((int)TIPS_CODE.CONNECT);
            }
            callback(rspCmd, content);
        });
        byte[] packet = PackCodec.Pack(cmd, SaveManager.Instance.GetUID(), msg);
        request.RawData = ServerAdress.DataEncrypt(Convert.ToBase64String(packet));
        request.ConnectTimeout = TimeSpan.FromSeconds(5);
        request.Timeout = TimeSpan.FromSeconds(10);
        request.Send();
    }

    // A request for the server time, not yet sent: the caller sets its method, timeouts and callback.
    public HTTPRequest GetTimeHttp()
    {
        return new HTTPRequest(new Uri(ServerAdress.TimeServerAddress));
    }

    // The callback gets the server time as text (Unix seconds, see StrToDateTime), or null when the
    // request failed; the time is also kept in NetTimeManager.
    public void HttpRequestTime(uint type, bool showError, bool showLoading, Action<object> callback)
    {
        NetWorkUtil.Log("time request (" + type + ")");
        if (showLoading)
        {
            ShowLoading();
        }
        HTTPRequest request = GetTimeHttp();
        request.MethodType = HTTPMethods.Post;
        request.ConnectTimeout = TimeSpan.FromSeconds(5);
        request.Timeout = TimeSpan.FromSeconds(5);
        request.Callback = (req, response) =>
        {
            if (showLoading)
            {
                RemoveLoading();
            }
            long seconds;
            if (response != null && response.IsSuccess && long.TryParse(response.DataAsText, out seconds))
            {
                NetTimeManager.Instance.m_netTime = StrToDateTime(response.DataAsText);
                callback(response.DataAsText);
            }
            else
            {
                if (showError)
                {
                    PopUiManager.GetInstance().ShowNetError((int)TIPS_CODE.CONNECT);
                }
                callback(null);
            }
        };
        request.Send();
    }

    public void ShowLoading()
    {
        if (m_loading == null)
        {
            m_loading = UnityEngine.Object.Instantiate(Resources.Load("common/LoadingBoard")) as GameObject;
        }
    }

    public void RemoveLoading()
    {
        if (m_loading != null)
        {
            UnityEngine.Object.DestroyImmediate(m_loading);
            m_loading = null;
        }
    }

    // Unix seconds as the device's local time.
    public static DateTime StrToDateTime(string timeStamp)
    {
        return DateTimeOffset.FromUnixTimeSeconds(long.Parse(timeStamp)).LocalDateTime;
    }
}
