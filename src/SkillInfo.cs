using System.Collections.Generic;
using UnityEngine;

// A weapon skill as released in battle: its table values and the state of one release.
public class SkillInfo
{
    public int m_skill_ID;
    public string m_skill_name;
    public float m_skill_CD;
    public float m_skill_CDTime;
    public float m_skill_duration;
    public float m_skill_damage;
    public string mres_skill_icon;
    public string mres_prefab_name;
    public string mres_skill_VFX;
    public Transform m_ReleaseTransform;
    public List<Transform> m_TargetTraList = new List<Transform>();
    public Vector3 m_tarPosition;
}
