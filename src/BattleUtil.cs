/*
 * Detects attack hits and works out their damage numbers. The static hit methods query physics
 * from the damage's AttackItem. They map each hit collider to its root damageable object through
 * ColliderCache, store a Hit in the DamageInfo, and send DAMAGE events to that object.
 * GetAttackStu picks a calculator by damage type, and that calculator fills an AttackStu with
 * attack, weight, crit flag and crit multiplier. The bullet calculators read damage.Hit and cast
 * AttackSource to a specific class, so they need a DamageInfo whose Hit has been set, as the hit
 * methods here do.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

/// <summary>
/// 战斗类
/// </summary>
class BattleUtil
{
    /// <summary>
    /// Created eagerly. Only GetAttackStu needs this instance; the hit methods are static.
    /// </summary>
    private static BattleUtil m_instance = new BattleUtil();
    /// <summary>
    /// 战斗单例
    /// </summary>
    internal static BattleUtil Instance
    {
        get
        {
            return m_instance;
        }
    }
    /// <summary>
    /// The output of GetAttackStu. attackWeight is 1 unless a head hit point was struck, and
    /// critDamage is 1 unless the crit roll succeeded. The code sets Iscrit to 0 for no crit, 1 for
    /// a crit roll or buff damage, 2 for a player head hit, and 3 for simple damage.
    /// </summary>
    public class AttackStu
    {
        public float attack;
        public float attackWeight;
        public int Iscrit;
        public float critDamage;
    }
    /// <summary>
    /// Raycast  攻击做光线，击中物体攻击
    /// </summary>
    /// <param name="damage">伤害</param>
    /// <param name="range">距离</param>
    /// <param name="mask">掩码</param>
    /// <returns></returns>
    public static GameObject AttackOnePoint(DamageInfo damage, float range, int mask)
    {
        Transform attackItem = damage.AttackItem;
        Ray ray = new Ray(attackItem.position, attackItem.forward);
        RaycastHit hit;
        // Only the first collider on the layer mask within range counts.
        bool isHit = Physics.Raycast(ray, out hit, range, mask);
        if (isHit)
        {
            // damage.Hit is filled even when no root object is found. The DamageInfo therefore
            // changes even when this method returns null.
            GameObject hitObj =ColliderCache.Instance.GetRootDamages(hit.collider.gameObject);
            Hit tmp=new Hit();
            damage.Hit = tmp;
            tmp.hit = hit.collider;
            tmp.hit_pos = hit.point;
            tmp.hit_normal = hit.normal;
            if (hitObj)
            {
                vp_TargetEvent<DamageInfo>.Send(hitObj, EventName.DAMAGE, damage);
                return hitObj;
            }
        }
        return null;
    }
    /// <summary>
    /// SphereCast  球体，碰撞 允许穿墙
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="radius"></param>
    /// <param name="mask"></param>
    /// <param name="dis"></param>
    public static void AttackOneScope(DamageInfo damage, float radius, int mask,float dis=0.01f)
    {
        Transform attackItem = damage.AttackItem;
        Ray ray = new Ray(attackItem.position, attackItem.forward);
        RaycastHit hit;
        // Sweeps a sphere of the given radius only dis along forward, which is 0.01 by default.
        // Unlike AttackOnePoint, it returns nothing.
        bool isHit= Physics.SphereCast(ray, radius, out hit, dis, mask);
        if (isHit)
        {
            GameObject hitObj = ColliderCache.Instance.GetRootDamages(hit.collider.gameObject);
            Hit tmp = new Hit();
            damage.Hit = tmp;
            tmp.hit = hit.collider;
            tmp.hit_pos = hit.point;
            tmp.hit_normal = hit.normal;
            if (hitObj)
            {
                vp_TargetEvent<DamageInfo>.Send(hitObj, EventName.DAMAGE, damage);
            }
        }
    }
    public static void AttackMulti(DamageInfo damage, float radius, int mask)//球体查碰撞体
    {
        DamageInfo.DamageType type = damage.Type;
        if (type == DamageInfo.DamageType.OilExplosion)
        {
            // The camera shake is sent before the overlap query, so it happens even when nothing
            // is hit.
            vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, damage.AttackItem.position);
        }
        Transform attackItem = damage.AttackItem;
        Ray ray = new Ray(attackItem.transform.position,attackItem.transform.forward);
        // Collects every collider within radius of the attack item's position. The ray's direction
        // does not affect this query.
        Collider[] hitCols=Physics.OverlapSphere(ray.origin,radius,mask);
        List<GameObject> hitObjs=new List<GameObject>();
        foreach (Collider item in hitCols)
        {
            // Leaves out the attacking item's own collider.
            if (item.collider != attackItem.GetComponent<Collider>())
            {
                GameObject hitObj = ColliderCache.Instance.GetRootDamages(item.gameObject);
                // Several colliders belonging to one root are counted once. For example, three
                // colliders on one enemy produce one DAMAGE event and one DEBUFF_CREATE event.
                if (hitObj&&!hitObjs.Contains(hitObj))
                {
                    hitObjs.Add(hitObj);
                    Hit tmp = new Hit();
                    // damage.Hit is replaced for each target before its events are sent, so each
                    // receiver sees its own collider during Send. After the loop it holds the last
                    // target's Hit.
                    damage.Hit = tmp;
                    tmp.hit = item;
                    tmp.hit_pos = item.transform.position;
                    tmp.hit_normal = item.transform.position;
                    vp_TargetEvent<DamageInfo>.Send(hitObj, EventName.DAMAGE, damage);
                    vp_TargetEvent<DamageInfo>.Send(hitObj, EventName.DEBUFF_CREATE, damage);
                }
            }
        }
    }
    /// <summary>
    /// Same as the overload above, but it passes _item along with DEBUFF_CREATE and returns the
    /// distinct roots hit. The list is empty when nothing was hit.
    /// </summary>
    public static List<GameObject> AttackMulti(DamageInfo damage, float radius, int mask, object _item)//球体查碰撞体
    {
        DamageInfo.DamageType type = damage.Type;
        if (type == DamageInfo.DamageType.OilExplosion)
        {
            vp_GlobalEvent<int, Vector3>.Send(EventName.SHAKECAMERA, 1, damage.AttackItem.position);
        }
        Transform attackItem = damage.AttackItem;
        Ray ray = new Ray(attackItem.transform.position, attackItem.transform.forward);
        Collider[] hitCols = Physics.OverlapSphere(ray.origin, radius, mask);
        List<GameObject> hitObjs = new List<GameObject>();
        foreach (Collider item in hitCols)
        {
            if (item.collider != attackItem.GetComponent<Collider>())
            {
                GameObject hitObj = ColliderCache.Instance.GetRootDamages(item.gameObject);
                if (hitObj && !hitObjs.Contains(hitObj))
                {
                    hitObjs.Add(hitObj);
                    Hit tmp = new Hit();
                    damage.Hit = tmp;
                    tmp.hit = item;
                    tmp.hit_pos = item.transform.position;
                    tmp.hit_normal = item.transform.position;
                    vp_TargetEvent<DamageInfo>.Send(hitObj, EventName.DAMAGE, damage);
                    vp_TargetEvent<DamageInfo,object>.Send(hitObj, EventName.DEBUFF_CREATE, damage, _item);
                }
            }
        }
        return hitObjs;
    }

    /// <summary>
    /// 根据伤害类型进行不同的攻击计算
    /// </summary>
    /// <param name="damage">伤害类型</param>
    public void GetAttackStu(DamageInfo damage, AttackStu attackStu)
    {
        // EnemyBullet and EnemyHand share EnemyAttack. Every type not listed, OilExplosion
        // included, uses SimpleAttack.
        if (damage.Type == DamageInfo.DamageType.PlayerBullet)
        {
            PoliceAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.PartnerBullet)
        {
            PartnerAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyBullet)
        {
            EnemyAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyHand)
        {
            EnemyAttack(damage, attackStu);
        }
        else if (damage.Type == DamageInfo.DamageType.BuffDamage)
        {
            BuffAttack(damage, attackStu);
        }
        else
        {
            SimpleAttack(damage, attackStu);
        }
    }
    /// <summary>
    /// Buff伤害计算
    /// </summary>
    /// <param name="damage"></param>
    private void BuffAttack(DamageInfo damage, AttackStu attackStu)
    {
        //玩家的 武器攻击力
        float _attack = 0;
        //首杀爆头靶子 有额外伤害计算
        float _attackWeight = 1;
        //0为不是暴击，2为爆击
        int _Iscrit = 0;
        //暴击之后的伤害倍率
        float _CritDamage = 1;

        // Buff damage takes DamageF unchanged. It marks Iscrit as 1 and keeps the weight and crit
        // multiplier at 1.
        _attack = damage.DamageF;
        _Iscrit = 1;

        attackStu.attack = _attack;
        attackStu.attackWeight = _attackWeight;
        attackStu.critDamage = _CritDamage;
        attackStu.Iscrit = _Iscrit;
    }
    /// <summary>
    /// 简单伤害计算
    /// </summary>
    /// <param name="damage"></param>
    private void SimpleAttack(DamageInfo damage, AttackStu attackStu)
    {
        //玩家的 武器攻击力
        float _attack = 0;
        //首杀爆头靶子 有额外伤害计算
        float _attackWeight = 1;
        //0为不是暴击，2为爆击
        int _Iscrit = 0;
        //暴击之后的伤害倍率
        float _CritDamage = 1;

        _attack = damage.DamageF;
        // Identical to the buff calculation except for the flag, which is 3 here.
        _Iscrit = 3;

        attackStu.attack = _attack;
        attackStu.attackWeight = _attackWeight;
        attackStu.critDamage = _CritDamage;
        attackStu.Iscrit = _Iscrit;
    }
    /// <summary>
    /// 玩家的攻击伤害值
    /// </summary>
    /// <param name="damage"></param>
    private void PoliceAttack(DamageInfo damage, AttackStu attackStu)
    {
        //玩家的 武器攻击力
        float _attack = 0;
        //首杀爆头靶子 有额外伤害计算
        float _attackWeight = 1;
        //0为不是暴击，2为爆击
        int _Iscrit = 0;
        //暴击之后的伤害倍率
        float _CritDamage = 1;
        if (damage.Type == DamageInfo.DamageType.PlayerBullet)
        {
            Transform attackItem = damage.AttackItem;
            vp_TargetEvent<DamageInfo>.Send(attackItem, EventName.SHOW_BULLETEFFECT, damage);
            vp_GlobalEvent.Send(EventName.PLAYER_GUN_ENEMY);
            // AttackSource must be a PlayerData here; any other source gives null and throws on
            // the next line.
            PlayerData AttackSp = damage.AttackSource as PlayerData;
            float temp_per = 0;
            float temp_fix = 0;

            if (AttackSp.WeaponData.m_IsLoadSpecialBullet)
            {
                //从(基础攻击力+英雄的武器攻击力+子弹附加伤害)获取增益比例
                temp_per = AttackSp.WeaponData.BulletItem.Percent_damage;
                //从(基础攻击力+英雄的武器攻击力+子弹附加伤害)获取增益固定数值
                temp_fix = (int)AttackSp.WeaponData.BulletItem.fixed_damage;
            }
            // Example: fire power 100, hero_total_wpn 0.2, bullet percent 0.1 and fixed 12 give
            // 100 × 1.3 + 12 = 142.
            _attack = AttackSp.WeaponData.Weapon_fire_power * (1 + AttackSp.HeroData1.hero_total_wpn + temp_per) + temp_fix;
            // In asynchronous PVP, the damage of the first guninfo entry whose type matches this
            // weapon replaces the formula. If no entry matches, the formula result stays.
            if (GlobalLevelData.Instance.CurModeType == EN_MODETYPE.E_PvpAsyn)
            {
                for (int i = 0; i < PVPData.Instance.ClientInfo.guninfo.Count; i++)
                {
                    if ((int)AttackSp.WeaponData.wpn_type == PVPData.Instance.ClientInfo.guninfo[i].type)
                    {
                        _attack = PVPData.Instance.ClientInfo.guninfo[i].damage;
                        break;
                    }
                }
            }
            float m_Rate = 0f;


            m_Rate =AttackSp.WeaponData.Weapon_crit;
            float prop = Random.Range(0f, 1f);
            // The crit chance is the rate itself: a rate of 0.25 crits about a quarter of the
            // time, 0 or less never crits, and above 1 always crits.
            if (prop < m_Rate)
            {
                _Iscrit = 1;
                _CritDamage = AttackSp.WeaponData.Crit_damage;
            }

            // A HitPoint on the struck collider sets Iscrit to 2 and applies the headshot weight.
            // critDamage keeps its rolled value, so a head hit can still carry the crit
            // multiplier. The count is logged by the EnemyModel found on the hit object or one of
            // its parents.
            if (damage.Hit.hit.collider.GetComponent<HitPoint>())
            {
                _Iscrit = 2;
                _attackWeight = AttackSp.WeaponData.headshot_damage;
                GameStatistics.addHitHeadCount(1, damage.Hit.hit.GetComponentInParent<EnemyModel>().enemy_type);
            }
        }

        attackStu.attack = _attack;
        attackStu.attackWeight = _attackWeight;
        attackStu.critDamage = _CritDamage;
        attackStu.Iscrit = _Iscrit;
    }

    private void EnemyAttack(DamageInfo damage, AttackStu attackStu)
    {
        //敌人的攻击力
        float hit_damage = 0;
        //首杀爆头靶子 有额外伤害计算
        float _attackWeight = 1;
        //0为不是暴击，2为爆击
        int _Iscrit = 0;
        //暴击之后的伤害倍率
        float _CritDamage = 1;
        if (damage.Type == DamageInfo.DamageType.EnemyBullet)//子弹
        {
            Transform attackItem = damage.AttackItem;
            vp_TargetEvent<DamageInfo>.Send(attackItem, EventName.SHOW_BULLETEFFECT, damage);
            EnemyModel fight = damage.AttackSource as EnemyModel;


            if (damage.Hit.hit.transform.GetComponent<HitPoint>())
            {
                _attackWeight = fight.WeaponData.headshot_damage;
            }
            // Enemy bullets use the model's WpnPower rather than the weapon table's fire power.
            // Unlike the player case, a head hit changes only the weight and leaves Iscrit as
            // rolled.
            hit_damage = fight.WpnPower;//士兵的子弹伤害是有波动的，读取的不是表格中的数据

            ObscuredFloat m_Rate = fight.WeaponData.Weapon_crit; //暴击几率
            ObscuredFloat prop = Random.Range(0f, 1f);
            if (prop < m_Rate)
            {
                _CritDamage = fight.WeaponData.Crit_damage;
                _Iscrit = 1;
            }
        }
        else if (damage.Type == DamageInfo.DamageType.EnemyHand)
        {
            EnemyModel fight = damage.AttackSource as EnemyModel;
            // Melee uses enemy_atk alone, with no crit roll and no headshot check.
            hit_damage = fight.enemy_atk;
        }

        attackStu.attack = hit_damage;
        attackStu.attackWeight = _attackWeight;
        attackStu.critDamage = _CritDamage;
        attackStu.Iscrit = _Iscrit;
    }
    /// <summary>
    /// 玩家特战队的攻击伤害值
    /// </summary>
    /// <param name="damage"></param>
    private void PartnerAttack(DamageInfo damage, AttackStu attackStu)
    {
        //玩家的 武器攻击力
        float _attack = 0;
        //首杀爆头靶子 有额外伤害计算
        float _attackWeight = 1;
        //0为不是暴击，2为爆击
        int _Iscrit = 0;
        //暴击之后的伤害倍率
        float _CritDamage = 1;
        if (damage.Type == DamageInfo.DamageType.PartnerBullet)
        {
            Transform attackItem = damage.AttackItem;
            vp_TargetEvent<DamageInfo>.Send(attackItem, EventName.SHOW_BULLETEFFECT, damage);
            Cannon sp = damage.AttackSource as Cannon;

            if (damage.Hit.hit.transform.GetComponent<HitPoint>())
            {
                _attackWeight = sp.WeaponData.headshot_damage;
            }
            // Partner damage is the weapon's base fire power, with no hero or bullet bonuses. A
            // head hit raises only the weight, and Iscrit stays 0 or 1 from the roll.
            _attack = sp.WeaponData.Weapon_fire_power;

            ObscuredFloat m_Rate = sp.WeaponData.Weapon_crit;
            ObscuredFloat prop = Random.Range(0f, 1f);
            if (prop < m_Rate)
            {
                _CritDamage = sp.WeaponData.Crit_damage;
                _Iscrit = 1;
            }
        }

        attackStu.attack = _attack;
        attackStu.attackWeight = _attackWeight;
        attackStu.critDamage = _CritDamage;
        attackStu.Iscrit = _Iscrit;
    }
}
