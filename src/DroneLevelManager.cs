/*
 * Reads drone upgrade requirements from the uac_lvup_cost and cost tables, and checks or spends
 * the player's gold, diamonds and materials for them. GetDroneLevelData builds an ST_DroneLevel
 * for a level, which IsMaterEnough and CostMater then read. The gold and diamond checks take plain
 * amounts. One lazily created instance serves all callers.
 */
using UnityEngine;

//等级信息
public struct ST_DroneLevel
{
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt Level;    //等级
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt NeedGold;//所需的金币
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt NeedDiamond;//所需的钻石
    public float Success;       //成功率
    public string CostID;       //消耗表ID
    public CodeStage.AntiCheat.ObscuredTypes.ObscuredInt RequsetCount;    //需求道具的数量
    public ST_MATERS[] RequsetMaters;    //需求道具

    /// <summary>
    /// Every field is reset to zero or null, so a reused value carries no old level's requirements.
    /// </summary>
    public void Clean()
    {
        Level = 0;
        NeedDiamond = 0;
        NeedGold = 0;
        Success = 0;
        CostID = null;
        RequsetCount = 0;
        RequsetMaters = null;
    }
}

// 功能：无人机等级管理类
public class DroneLevelManager
{
    #region 成员变量

    static DroneLevelManager m_instance;
    #endregion

    #region 内部接口

        /// <summary>
        /// 对象唯一实例
        /// </summary>
        public static DroneLevelManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    lock (lockHelper)
                    {
                        // This is checked again inside the lock, so two threads that both saw null
                        // create only one instance.
                        if (m_instance == null)
        m_instance = new DroneLevelManager();
                    }
                }
                return m_instance;
            }
        }
    private static readonly object lockHelper = new object();
    #endregion

    #region 公共方法

    /// <summary>
    /// 得到某个等级的数据
    /// </summary>
    /// <returns></returns>
    public ST_DroneLevel GetDroneLevelData(int level)
    {
        ST_DroneLevel data = new ST_DroneLevel();
        data.Level = level;
       
        data.NeedGold = uac_lvup_cost.Instance().getIntById(data.Level.ToString(), "uac_up_gold");
        data.NeedDiamond = uac_lvup_cost.Instance().getIntById(data.Level.ToString(), "uac_up_diamond"); 
       data.Success = uac_lvup_cost.Instance().getFloatById(data.Level.ToString(), "uac_success");
       data.CostID = uac_lvup_cost.Instance().getById(data.Level.ToString(), "cost_ID");
       // The cost row's cost_type column is used as the number of material slots.
       data.RequsetCount = cost.Instance().getIntById(data.CostID, "cost_type");
       // With no materials the array stays null, and the loops in IsMaterEnough and CostMater run
       // zero times.
       if (data.RequsetCount <= 0)
            return data;
        data.RequsetMaters = new ST_MATERS[data.RequsetCount];
        // Material columns are numbered from 1. A count of 2 reads obj_ID_1 with obj_nub_1, then
        // obj_ID_2 with obj_nub_2.
        for (int i = 0; i < data.RequsetCount; ++i)
        {
            data.RequsetMaters[i].m_id = cost.Instance().getIntById(data.CostID, string.Format("obj_ID_{0}", i + 1));
            data.RequsetMaters[i].m_count = cost.Instance().getIntById(data.CostID,string.Format("obj_nub_{0}", i + 1));
        }
        return data;
    }

    /// <summary>
    /// 金钱足够
    /// </summary>
    /// <param name="needGold"></param>
    /// <returns></returns>
    public bool IsGoldEnough(int needGold)
    {
        // This returns whether MoneyChange accepts the negated amount.
        if (PlayerDataManager.GetInstance().MoneyChange(-needGold))
            return true;
        return false;
    }

    /// <summary>
    /// 钻石足够
    /// </summary>
    /// <param name="needDiamond"></param>
    /// <returns></returns>
    public bool IsDiamondEnough(int needDiamond)
    {
        if (PlayerDataManager.GetInstance().DiamondsChange(-needDiamond))
            return true;
        return false;
    }

    /// <summary>
    /// 原材料足够
    /// </summary>
    /// <returns></returns>
    public bool IsMaterEnough(ST_DroneLevel data)
    {
        for (int i = 0; i < data.RequsetCount; ++i)
        {
           int  num = ItemManager.instance.getItemNumById(data.RequsetMaters[i].m_id);
            // A single material held below its needed count fails the whole check.
            if (num < data.RequsetMaters[i].m_count)
                return false;
        }
        return true;
    }

    /// <summary>
    /// 消耗原材料
    /// </summary>
    public void CostMater(ST_DroneLevel data)
    {
        for (int i = 0; i < data.RequsetCount; ++i)
        {
            // Each material is spent by adding its count as a negative amount.
            ItemManager.instance.AddItem(data.RequsetMaters[i].m_id, -data.RequsetMaters[i].m_count);
        }
    }
    /// <summary>
    /// 无人机等级 升到这个等级需要材料
    /// </summary>
    public string DroneLevel(int _level)
    {
        string level = string.Empty;
        // This scans the first four uac_prefab rows and returns the first uac_lv at or above
        // _level. With 5, 10, 20 and 30, level 12 gives "20". A level above all four leaves the
        // result empty.
        for (int i = 0 ;i<4;++i)
        {
            int val = uac_prefab.Instance().getInt(i, "uac_lv");

            if (_level <= val)
            {
                level = val.ToString();
                break;
            }
        }
        return level;
    }
    #endregion
}
