using UnityEngine;

/// <summary>
/// One attack on its way to a target: who attacks, with what kind of damage, from which transform,
/// and what it struck.
/// </summary>
public class DamageInfo
{
    public enum DamageType
    {
        PlayerBullet,
        PartnerBullet,
        EnemyBullet,
        EnemyHand,
        PlayerExplosion,
        EnemyExplosion,
        EnemySmog,
        EnemyFlash,
        OilExplosion,
        AllExplosion,
        BuffDamage,
        ZombieStorm,
    }

    // Where a killing hit landed; the numbers are BattleUtil.AttackStu.Iscrit (0 normal, 1 crit,
    // 2 headshot).
    public enum FireState
    {
        Limb = 0,
        WeakSpot = 1,
        Head = 2,
    }

    private object m_attackSource;
    private DamageType m_type;
    private Transform m_attackItem;
    private float m_damage;
    private Hit m_hit;

    public DamageInfo(object attackSource, DamageType type, Transform attackItem, float damage)
    {
        m_attackSource = attackSource;
        m_type = type;
        m_attackItem = attackItem;
        m_damage = damage;
    }

    public object AttackSource
    {
        get { return m_attackSource; }
    }

    public DamageType Type
    {
        get { return m_type; }
    }

    // The bullet, hand or explosion the attack starts from.
    public Transform AttackItem
    {
        get { return m_attackItem; }
    }

    public float DamageF
    {
        get { return m_damage; }
        set { m_damage = value; }
    }

    // Null until a cast strikes something.
    public Hit Hit
    {
        get { return m_hit; }
        set { m_hit = value; }
    }

    public static bool IsEnemy(object attackSource)
    {
        return attackSource is EnemyModel;
    }

    public static bool IsPlayer(object attackSource)
    {
        return attackSource is PlayerData;
    }
}
