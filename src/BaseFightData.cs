/*
 * Holds the fight numbers for one side: power, extra defense and a PVP_factor, each behind a plain
 * getter and setter. Power and DefendExtra are kept as Anti-Cheat ObscuredFloat and
 * ObscuredDouble, so their values are stored encoded in memory and decoded when read.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using dataconfig;
using UnityEngine;
/// <summary>
/// 客户端数据传输类
/// </summary>
class BaseFightData
{
    /// <summary>
    /// 战斗力
    /// </summary>
    private ObscuredFloat m_power;
    /// <summary>
    /// 防御值
    /// </summary>
    private ObscuredDouble m_defendExtra;
    /// <summary>
    /// Pvp系数
    /// </summary>
    private PVP_factor m_factor;

    public ObscuredFloat Power
    {
        get
        {
            return m_power;
        }
        set
        {
            m_power = value;
        }
    }

    public ObscuredDouble DefendExtra
    {
        get
        {
            return m_defendExtra;
        }
        set
        {
            m_defendExtra = value;
        }
    }

    public PVP_factor Factor
    {
        get
        {
            return m_factor;
        }

        set
        {
            m_factor = value;
        }
    }
}
