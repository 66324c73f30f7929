/*
 * Listens for the HAND_ATTACK event on its GameObject and turns each one into an immediate melee
 * hit. The attacker, distance and direction are stored, a DamageInfo is built from this transform,
 * and BattleUtil.AttackOneScope runs against the Players layer mask with the received distance. If
 * the attacker is an enemy and something was hit, SHOW_ZOMBIE_ATTACK is broadcast with that enemy
 * and direction.
 */
using Core.Battle;
using EventHandle;
using UnityEngine;

public class HandAttack : MonoBehaviour
{//手

    protected Transform m_Transform;


    protected object m_attackSource;          //攻击者
    float m_distance;
    int m_dir;

    void Awake()
    {
        vp_TargetEvent<object,float,int>.Register(gameObject, EventName.HAND_ATTACK, SetDmp);
        m_Transform = transform;
    }
    void SetDmp(object attackSource,float distance,int dir) {
        m_dir = dir;
        m_attackSource = attackSource;
        m_distance = distance;
        
        DoHit();
    }
    void DoHit()
    {
        //攻击
        DamageInfo.DamageType damageType;

        float m_magnatkdmg = m_distance;
        if (DamageInfo.IsEnemy(m_attackSource)) {
            damageType = DamageInfo.DamageType.EnemyHand;
        } else {
            damageType = DamageInfo.DamageType.EnemyHand;
        }
            
        int layers;
        if (DamageInfo.IsEnemy(m_attackSource)) {
            layers = Layers.Mask.Players;
        } else {
            layers = Layers.Mask.Players;
        }
            
        DamageInfo damage = new DamageInfo(m_attackSource, damageType, transform, 0);
        BattleUtil.AttackOneScope(damage,m_magnatkdmg, layers,0.01f);
        if (DamageInfo.IsEnemy(m_attackSource) && damage.Hit != null)
        {
            // The cast requires enemy attack sources to be EnemyModel.
            vp_GlobalEvent<EnemyModel,int>.Send(EventName.SHOW_ZOMBIE_ATTACK,(EnemyModel)m_attackSource,m_dir);
        }
    }

    void OnDestroy()
    {
        // Uses the same key and handler as Awake, so events stop reaching this component once it
        // is destroyed.
        vp_TargetEvent<object, float,int>.Unregister(gameObject, EventName.HAND_ATTACK, SetDmp);
    }
}
