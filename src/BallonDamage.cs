/*
 * Gives a balloon health, turns incoming DAMAGE events into a computed hit, and pays out when
 * health reaches zero. Awake registers Damage for DAMAGE events on this object and OnDestroy
 * unregisters it. SetData, called by the spawner after each instantiate, refills health and stores
 * the gold, score and cat/dog flag. Damage overwrites the event's DamageF through GetDamage and
 * subtracts it; at zero it sends a destroy message and calls Die. Die runs Disappear, which adds
 * an optional explosion and score events, then the gold effect and drop count, and finally removes
 * the object through ResoucesLoading.
 */
using UnityEngine;

public class BallonDamage : MonoBehaviour
{
    //血量
    public float m_MaxHealth = 1;
    /// <summary>
    /// Refilled from m_MaxHealth by SetData. Once it is 0, Damage ignores further hits, so the
    /// payout runs once per SetData.
    /// </summary>
    private float m_CurrentHealth = 1;
    private int m_goldNum = 0; //bei po可得金币
    private int m_score = 0; //中奖可加积分
    private bool m_isCD = false;  //是否是小狗和小猫气球

    // Use this for initialization
    void Awake()
    {
        RegisterAllMessage();
    }

    void OnEnable()
    {
        // Runs on every enable, not only the first, keyed by this GameObject.
        ColliderCache.Instance.Add(gameObject,gameObject);
    }

    private void RegisterAllMessage()
    {
        vp_TargetEvent<DamageInfo>.Register(this.gameObject, EventName.DAMAGE, Damage);
    }

    void OnDestroy()
    {
        UnRegisterAllMessage();
    }


    void UnRegisterAllMessage()
    {
        vp_TargetEvent<DamageInfo>.Unregister(this.gameObject, EventName.DAMAGE, Damage);
    }

    void Start()
    {
        if (!Init())
        {
            LogSystem.Logger.LogError("Init failed !");
        }
    }

    private bool Init()
    {
        return true;
    }

    /// <summary>
    /// 设置气球数据
    /// </summary>
    public void SetData(int _gold, int _score = 0, bool _isCD = false)
    {
        m_CurrentHealth = m_MaxHealth;
        m_goldNum = _gold;
        m_score = _score;
        m_isCD = _isCD;
    }

    /// <summary>
    /// 受伤
    /// </summary>
    /// <param name="damage"></param>
    public virtual void Damage(DamageInfo damage)
    {
        if (m_CurrentHealth <= 0)
        {
            return;
        }

        BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
        // GetDamage replaces whatever DamageF the sender set, so the hit strength comes from
        // BattleUtil's attack data, not from the caller.
        GetDamage(damage, attackStu);
        if (damage.DamageF > 0f)
        {
            // Clamped so health never goes below 0.
            m_CurrentHealth = Mathf.Max(m_CurrentHealth - damage.DamageF, 0f);
        }

        if (m_CurrentHealth <= 0)
        {
            vp_TargetEvent<GameDefine.MessageType, object>.Send(gameObject, "TargetMessageType", GameDefine.MessageType.MSG_DESTORYSCENEOBJ, "1", vp_TargetEventOptions.DontRequireReceiver);
            Die();
            return;
        }
    }

    /// <summary>
    /// 计算伤害
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="attackStu"></param>
    private void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        float hitValue = 0;

        BattleUtil.Instance.GetAttackStu(damage, attackStu);

        // With hitValue fixed at 0 the base is max(attack, 1), and the int Random.Range adds 0 to
        // 4. Example: attack 10, weight 1 and crit 2 give 20 plus 0..4, so 20 to 24.
        float damageF = (Mathf.Max(attackStu.attack - hitValue, 1f) * attackStu.attackWeight * attackStu.critDamage) + Random.Range(0, 5);

        damage.DamageF = damageF;
    }

    public virtual void Die()
    {
        // Skips the payout when the object is gone, this component is disabled or the object is
        // inactive.
        if (!gameObject || !this.enabled || !gameObject.activeSelf)
        {
            return;
        }

        Disappear(gameObject);
    }

    /// <Summary>
    /// 气球消失
    /// </Summary>
    void Disappear(GameObject o)
    {
        if(m_isCD)
        {
            CreateExplosion();
            vp_GlobalEvent<int>.Send(EventName.CATDOG_SCORE, m_score);
            vp_GlobalEvent<int>.Send(EventName.CREATE_CATDOG_SCORE, m_score);
        }

        // Every balloon, cat/dog or not, sends its gold amount as a gold effect on itself and adds
        // it to the drop count.
        vp_TargetEvent<int>.Send(gameObject, EventName.GOLDEFFECTCREATE, m_goldNum, vp_TargetEventOptions.DontRequireReceiver);

        DropItemDataManger.Instance.AddDropRealItemNumByType(99999, m_goldNum);

        ResoucesLoading.Instance.Remove(transform);
    }

    void CreateExplosion()
    {
        GameObject explosion = ResoucesLoading.Instance.Instantiate(ResoucesLoading.BALLOON_EXPLOSION, gameObject.transform.position + gameObject.transform.up *1.5f, Quaternion.identity);
        BallonExplosion explosionView = explosion.GetComponent<BallonExplosion>();
        explosionView.Init();
    }
}
