using UnityEngine;

/// <summary>
/// Base of the parts that take the DAMAGE events sent to their object: a hit's damage is worked
/// out with BattleUtil and taken off the health; what happens at zero is up to the subclass.
/// </summary>
public abstract class BaseDamage : MonoBehaviour
{
    public float m_MaxHealth = 100;
    protected float m_CurrentHealth;

    protected virtual void Awake()
    {
        m_CurrentHealth = m_MaxHealth;
        vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE, Damage);
    }

    protected virtual void OnDestroy()
    {
        vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE, Damage);
    }

    public virtual void Damage(DamageInfo damage)
    {
        // A broken part ignores further hits.
        if (m_CurrentHealth <= 0)
        {
            return;
        }
        damage.DamageF = GetDamage(damage, 0);
        m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0);
        if (m_CurrentHealth <= 0)
        {
            Die(damage);
        }
    }

    // The attack less the defense, at least 1, times the headshot weight and the crit multiplier:
    // attack 100, defense 20, a headshot weight of 2 and no crit give 160.
    protected float GetDamage(DamageInfo damage, float defense)
    {
        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        return Mathf.Max(attackStu.attack - defense, 1) * attackStu.attackWeight * attackStu.critDamage;
    }

    protected virtual void Die(DamageInfo damage)
    {
    }
}
