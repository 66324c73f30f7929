using System.Collections.Generic;
using UnityEngine;

// The weapon skills met in this run, kept in a list so a skill's cooldown survives weapon
// switches; a release spawns the skill's effect prefab and hands it the skill.
public class SkillManager
{
    private static SkillManager m_instance;
    private List<SkillInfo> m_skillList = new List<SkillInfo>();

    public static SkillManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new SkillManager();
        }
        return m_instance;
    }

    public SkillInfo GetSkillinfoByList(int id)
    {
        return m_skillList.Find(s => s.m_skill_ID == id);
    }

    // Reads the skill from SkillConfig, with the cooldown and duration of its level from
    // SkillPromote when that row exists; null when the weapon has no such skill.
    public SkillInfo GetSkillInfoByID(int id, int level)
    {
        string key = id.ToString();
        if (SkillConfig.Instance().getIntById(key, "skill_ID") != id)
        {
            return null;
        }
        SkillInfo info = GetSkillinfoByList(id);
        if (info == null)
        {
            info = new SkillInfo();
            info.m_skill_ID = id;
            m_skillList.Add(info);
        }
        string promote = id + "_" + level;
        bool promoted = SkillPromote.Instance().getIntById(promote, "skill_ID") == id;
        CSVReader values = promoted ? SkillPromote.Instance() : SkillConfig.Instance();
        string row = promoted ? promote : key;
        string resID = SkillConfig.Instance().getById(key, "skill_ResID");
        info.m_skill_name = SkillConfig.Instance().getById(key, "skill_name");
        info.m_skill_CD = values.getFloatById(row, "skill_CD");
        info.m_skill_duration = values.getFloatById(row, "skill_duration");
        info.m_skill_damage = values.getFloatById(row, "skill_damage");
        info.mres_skill_icon = SkillResources.Instance().getById(resID, "skill_icon");
        info.mres_prefab_name = SkillResources.Instance().getById(resID, "prefab_name");
        info.mres_skill_VFX = SkillResources.Instance().getById(resID, "skill_VFX");
        return info;
    }

    public void SetSkillinfoCDTime(int id, float cdTime)
    {
        SkillInfo info = GetSkillinfoByList(id);
        if (info != null)
        {
            info.m_skill_CDTime = cdTime;
        }
    }

    // The living enemies are the skill's targets, each by the hit box of its body (which
    // ColliderCache leads back to the enemy); the effect object (skill_VFX; prefab_name is what
    // it makes, such as the chains of the chain lightning) reads them when it gets the skill.
    public void PlaySkill(SkillInfo info)
    {
        info.m_TargetTraList.Clear();
        foreach (EnemyModel enemy in Object.FindObjectsOfType<EnemyModel>())
        {
            if (enemy.Enemy_CurrentHp > 0 && enemy.BodyPoint.Length > 0)
            {
                info.m_TargetTraList.Add(enemy.BodyPoint[0].transform);
            }
        }
        GameObject res = Resources.Load("effect/" + info.mres_skill_VFX) as GameObject;
        if (res == null)
        {
            return;
        }
        GameObject go = Object.Instantiate(res) as GameObject;
        go.transform.position = info.m_ReleaseTransform.position;
        vp_TargetEvent<GameDefine.MessageType, object>.Send(go, "TargetMessageType", GameDefine.MessageType.MSG_CREAFESKILLEFFECT, info);
    }
}
