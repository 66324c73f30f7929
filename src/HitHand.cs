using UnityEngine;

/// <summary>
/// Takes the hits on an enemy: the attack less the defense of the part struck (head, body or
/// limbs) comes off its health, and at zero it dies. Enemies do not hurt each other, and an
/// invincible enemy takes no damage.
/// </summary>
public class HitHand : BaseDamage
{
    private EnemyModel m_model;

    protected override void Awake()
    {
        base.Awake();
        m_model = GetComponent<EnemyModel>();
    }

    public override void Damage(DamageInfo damage)
    {
        DamageInfo.DamageType type = damage.Type;
        if (m_model.Enemy_CurrentHp <= 0 || m_model.State == EnemyModel.E_ENEMY_STATE.Invincible
            || type == DamageInfo.DamageType.EnemyBullet || type == DamageInfo.DamageType.EnemyHand
            || type == DamageInfo.DamageType.EnemyExplosion || type == DamageInfo.DamageType.EnemySmog
            || type == DamageInfo.DamageType.EnemyFlash || type == DamageInfo.DamageType.ZombieStorm)
        {
            return;
        }
        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        float defense = m_model.Enemy_def_limbs;
        if (damage.Hit.hit.GetComponent<HitPoint>() != null)
        {
            defense = m_model.Enemy_def_head;
        }
        else if (damage.Hit.hit.GetComponent<BodyPoint>() != null)
        {
            defense = m_model.Enemy_def_body;
        }
        damage.DamageF = Mathf.Max(attackStu.attack - defense, 1) * attackStu.attackWeight * attackStu.critDamage;
        m_model.Enemy_CurrentHp = Mathf.Max(m_model.Enemy_CurrentHp - damage.DamageF, 0);
        if (m_model.Enemy_CurrentHp <= 0)
        {
            m_model.Dead(attackStu.Iscrit, damage);
        }
    }
}
