using UnityEngine;

/// <summary>
/// What a weapon skill fires, given the skill, to strike with the skill's damage: a bullet of the
/// split shot's fan (SkillSplit, MSG_INITDAMAGEDATA) strikes the first thing straight ahead and
/// goes back to the pool; a chain of the chain lightning (SplitChainsEffect, MSG_SINGLELIGHTCHAIN)
/// strikes the enemy at the skill's target position and goes when the skill's duration is over.
/// </summary>
public class SkillBullet : MonoBehaviour
{
    // How near a chain's target position the enemy's hit box must be.
    private const float CHAIN_RADIUS = 0.1f;

    public float m_range = 200;

    void Awake()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Register(gameObject, "TargetMessageType", EventMessageHandle);
    }

    void OnDestroy()
    {
        vp_TargetEvent<GameDefine.MessageType, object>.Unregister(gameObject, "TargetMessageType", EventMessageHandle);
    }

    private void EventMessageHandle(GameDefine.MessageType _msgType, object _arg)
    {
        SkillInfo info = (SkillInfo)_arg;
        DamageInfo damage = new DamageInfo(null, DamageInfo.DamageType.PlayerExplosion, transform, info.m_skill_damage);
        switch (_msgType)
        {
            case GameDefine.MessageType.MSG_INITDAMAGEDATA:
                BattleUtil.AttackOnePoint(damage, m_range, Layers.Mask.PlayerBlockers);
                ResoucesLoading.Instance.Remove(transform);
                break;
            case GameDefine.MessageType.MSG_SINGLELIGHTCHAIN:
                transform.position = info.m_tarPosition;
                BattleUtil.AttackMulti(damage, CHAIN_RADIUS, 1 << Layers.Enemy);
                TimerUtil.In(info.m_skill_duration, RemoveSelf);
                break;
        }
    }

    void RemoveSelf()
    {
        Destroy(gameObject);
    }
}
