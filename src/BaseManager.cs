/*
 * One shared instance keeps the player's user and base info, the lists of rob targets and robbers,
 * and the base's finance level, goods and level-up cost, for other code to fill and read.
 */
using System.Collections.Generic;

// What the server told the player about their base (manor).
public class BaseManager
{
    public class FinanceInfo
    {
        public int Level;
        public List<GoodsInfo> FinancialInfo = new List<GoodsInfo>();
        public int LevelUpCost;
    }

    /// <summary>
    /// Created on first access to Instance.
    /// </summary>
    static BaseManager m_instance;
    public static BaseManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new BaseManager();
            }
            return m_instance;
        }
    }

    public pvp.UserInfo PlayerInfo;
    public pvp.BaseInfo BaseInfo;
    public List<RobInfo> RobListData = new List<RobInfo>();
    public List<pvp.UserInfo> RobberData = new List<pvp.UserInfo>();
    public FinanceInfo BaseFinanceInfo = new FinanceInfo();
}
