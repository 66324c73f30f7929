using System.Collections.Generic;

// One activity of the act data: its texts, dates, state, tasks and rewards (reward number to the
// objects granted).
public class UDAct
{
    public int m_mode;
    public int m_status;
    public string m_name;
    public string m_title;
    public string m_tips;
    public string m_description;
    public string m_pic;
    public string m_beginTime;
    public string m_endTime;
    public UDActMission m_mission;
    public int m_rewardNum;
    public Dictionary<int, List<GameDefine.ObjectInfo>> m_rewards = new Dictionary<int, List<GameDefine.ObjectInfo>>();
}
