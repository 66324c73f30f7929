/*
 * Holds one effect's settings, read by ID from the effectConfig table when constructed. Each
 * numeric column is fetched with getIntById, turned into a string and parsed back to int. The loop
 * and relyon columns become true only when they equal 1.
 */
using LogSystem;
using UnityEngine;

/// <summary>
/// 特效数据
/// </summary>
public class EffectInfo
{
    public int m_ID; //特效编号

    public int m_effectID; //特效模型ID

    public string m_effectpath; //存储路径

    public string m_effectName;

    public float m_delayTime; //出现延时

    public bool m_IsRelyOn; //是否为相对父类

    public int m_PosType; //位置属性值

    public Vector3 m_position;

    public int m_rotateType; //方向属性值

    public Vector3 m_rotation;

    public float m_playTime; //播放时间

    public bool m_IsLoop; //是否循环

    public string m_effectVoice; //特效音乐

    public EffectInfo(int _ID)
    {
        LoadEffectByID(_ID);
    }

    /// <summary>
    /// 初始化特效
    /// </summary>
    /// <param name="_ID">特效唯一编号</param>
    /// <returns></returns>
    public bool LoadEffectByID(int _ID)
    {
        m_ID = _ID;
        // int.Parse throws FormatException or OverflowException when the fetched value's text is
        // not a whole number in int range, so a bad row fails here with an exception.
        m_effectID = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "ResourceID").ToString());
        m_effectpath = effectConfig.Instance().getById(m_ID.ToString(), "path");
        m_effectName = effectConfig.Instance().getById(m_ID.ToString(), "name");
        // delay and time go into float fields but through int.Parse, so a fractional value in
        // those columns would fail to parse.
        m_delayTime = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "delay").ToString());
        int loop = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "loop").ToString());
        if (loop == 1)
        {
            m_IsLoop = true;
        }
        else
        {
            m_IsLoop = false;
        }
        m_PosType = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "positionType").ToString());
        m_position = effectConfig.Instance().GetVect3ById(m_ID.ToString(), "position");
        m_rotateType = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "directionType").ToString());
        m_rotation = effectConfig.Instance().GetVect3ById(m_ID.ToString(), "direction");
        m_playTime = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "time").ToString());

        int active = int.Parse(effectConfig.Instance().getIntById(m_ID.ToString(), "relyon").ToString());
        if (active == 1)
        {
            m_IsRelyOn = true;
        }
        else
        {
            m_IsRelyOn = false;
        }

        m_effectVoice = effectConfig.Instance().getById(m_ID.ToString(), "effectVoice");

        // The only return path, so the result is true whenever no parse throws.
        return true;
    }
}
