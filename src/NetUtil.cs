using System;

// The game's own requests that several screens share.
public class NetUtil
{
    static NetUtil m_instance;
    public static NetUtil Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NetUtil();
            }
            return m_instance;
        }
    }

    // activeType 1 is the collection activity, 2 the turntable; the answer is a pvp.GetActiveInfoRes.
    public void GetActivityState(Action<uint, byte[]> callback, int activeType, uint type, bool showLoading)
    {
        pvp.GetActiveInfoReq req = new pvp.GetActiveInfoReq();
        req.active_type = activeType;
        HttpUtility.Instance.HttpRequest(type, false, showLoading, (uint)PB.GETACTIVEINFO, req, callback);
    }

    // The answer is a pvp.GetPlayerStateRes.
    public void GetPlayerState(Action<uint, byte[]> callback)
    {
        pvp.GetPlayerStateReq req = new pvp.GetPlayerStateReq();
        req.uid = SaveManager.Instance.GetUID();
        req.attack = PVP_PublicMethod.GetWeaponPower();
        req.defend = PVP_PublicMethod.GetDefensePower();
        HttpUtility.Instance.HttpRequest(SS_TYPE.GAME, false, true, (uint)PB.GETPLAYERSTATE, req, callback);
    }

    // Uploads the player's name, honour, versus points and powers; the callback runs when the upload
    // has ended, whether it worked or not, and the next request reports any failure.
    public void UploadStatistics(Action callback)
    {
        pvp.UploadStatisticsReq req = new pvp.UploadStatisticsReq();
        req.player = new pvp.UserInfo();
        req.player.name = SaveManager.Instance.GetPlayerNetName();
        req.player.honor = (int)CurrencyManager.Instance.Honor;
        req.player.score = PVPData.Instance.AttackerInfo.m_score;
        req.player.attack = PVP_PublicMethod.GetWeaponPower();
        req.player.defend = PVP_PublicMethod.GetDefensePower();
        req.player.power = PVP_PublicMethod.GetFightCapital();
        HttpUtility.Instance.HttpRequest(SS_TYPE.GAME, false, true, (uint)PB.UPLOADSTATISTICS, req, (cmd, content) => callback());
    }
}
