using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

// Gift offers pushed at fixed points of play (entering the lobby, the shop, a failed level...).
// The gifts table names the goods offered at each point (script column); the SDK's network
// config may replace them, and the build's ANDROID_CONFIG closes points and picks the preview look.
public class PushManager
{
    private static PushManager m_instance = new PushManager();
    private Dictionary<string, int> m_points = new Dictionary<string, int>();
    private List<string> m_closedPoints = new List<string>();

    public BuyManager.KindsInfo curPayInfo;
    public uint CurInfoBuyNum;
    public int ShowType;

    public static PushManager Instance
    {
        get { return m_instance; }
    }

    private PushManager()
    {
        CSVReader csv = gifts.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            m_points[csv.get(i, "script")] = csv.getInt(i, "goods_ID");
        }
    }

    public void GetConfig(JSONNode _node)
    {
        JSONNode data = _node["data"];
        for (int i = 0; data != null && i < data.Count; i++)
        {
            m_points[data[i]["script"]] = data[i]["goods_ID"].AsInt;
        }
    }

    // Point names separated by '|'; "-1" closes none.
    public void GetClosePointConfig(string _hidePoint)
    {
        m_closedPoints = new List<string>(_hidePoint.Split('|'));
    }

    public void GetShowType(string _showType)
    {
        int.TryParse(_showType, out ShowType);
    }

    // _level is the unlocked level, or with _isDynamic the level just played.
    public void PushPoint(string _point, string _level, bool _isDynamic = false)
    {
        int goods;
        bool show = !m_closedPoints.Contains(_point) && m_points.TryGetValue(_point, out goods) && goods > 0;
        DataReportManager.instance.BouncedState(_point, show, _isDynamic ? "dynamic" : "unlock", _level);
        if (show)
        {
            DataReportManager.EN_ITEMSOURCE source;
            if (!Enum.TryParse("ITEM_" + _point.Replace("bounty", "golden_"), out source))
            {
                source = DataReportManager.EN_ITEMSOURCE.ITEM_WHERE;
            }
            ShowPoint((BuyManager.EN_KindType)m_points[_point], source, false);
        }
    }

    public void ShowPoint(BuyManager.EN_KindType _kind, DataReportManager.EN_ITEMSOURCE _source, bool _isPause)
    {
        curPayInfo = BuyManager.GetInstance().GetKindsById(_kind);
        DataReportManager.instance.POP_PLACE = _source;
        GameObject board = PopUiManager.GetInstance().CreatePopUI(string.Empty, _kind);
        if (board != null && _isPause)
        {
            PauseGameManager.Instance().PauseGame();
        }
    }

    // A gift shown by the SDK itself (goods show_type 1): the SDK offers the buy id at the point.
    public void PushSDKPoint(string _buyId, string _posId, string _level, int _sdk)
    {
        DataReportManager.instance.BouncedState(_buyId, true, _posId, _level);
        SdkManager.GetInstance().Buy(_buyId, _posId, _sdk);
    }

    public static void PushWeaponTip(int[] _weaponIds, EN_WEAPONTIPTYPE _type)
    {
        GameObject board = PopUiManager.GetInstance().ShowPopUI(PopUiManager.EN_PopType.e_NewWeaponTip, null);
        board.GetComponent<NewWeaponBoard>().SetWeaponID(new List<int>(_weaponIds), _type);
    }
}
