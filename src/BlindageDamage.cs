/*
 * Tracks hit points for one breakable piece of cover. Awake subscribes Damage to this object's
 * DAMAGE event, and Start copies MaxHp from the parent's BlindageHP, so that value must already be
 * set. Damage accepts only matching bullet and parent-name pairs and recomputes the amount in
 * GetDamage. At zero HP it plays sound and particles and deactivates this piece and its paired
 * sibling, which BlindageHP later re-enables and refills.
 */
using App;
using LogSystem;
using UnityEngine;
public class BlindageDamage : MonoBehaviour
{
    [SerializeField]
    float m_maxHp;
    [SerializeField]
    float m_currentHp;
    GameObject m_boomEffect;
    AudioSource m_audio;
    public float MaxHp
    {
        get { return m_maxHp; }
        set { m_maxHp = value; }
    }
    public float CurrentHp
    {
        get {
            return m_currentHp;
        }
        set {
            m_currentHp = value;
        }
    }
    void Awake()
    {
        vp_TargetEvent<DamageInfo>.Register(gameObject, EventName.DAMAGE, Damage);
        m_audio = this.GetComponentInParent<AudioSource>();
        ColliderCache.Instance.Add(this.gameObject, gameObject);
    }
    void Start()
    {
        m_maxHp = this.transform.parent.GetComponent<BlindageHP>().MaxHp;
        m_currentHp = m_maxHp;
        m_boomEffect = this.gameObject.transform.parent.Find("ef_yanti_posui").gameObject;
    }
    public virtual void Damage(DamageInfo damage)
    {
        // Pieces already at zero ignore further hits, so the break sound, effect and guide event
        // fire once per break.
        if (m_currentHp <= 0) return;
        // && binds tighter than ||, so this reads: player or partner bullets against a parent
        // named blindage..., or enemy bullets against one named barrier...; a player bullet
        // hitting a barrier does nothing.
        if ((damage.Type == DamageInfo.DamageType.PlayerBullet || damage.Type == DamageInfo.DamageType.PartnerBullet) && this.transform.parent.name.StartsWith("blindage")
            ||damage.Type == DamageInfo.DamageType.EnemyBullet && this.transform.parent.name.StartsWith("barrier"))
        {
            //显示击中特效
            if (damage.Type == DamageInfo.DamageType.PlayerBullet)
            {
                    Transform _pTrans = damage.AttackItem;//子弹对象
                vp_TargetEvent<DamageInfo>.Send(_pTrans, EventName.SHOW_BULLETEFFECT, damage, vp_TargetEventOptions.DontRequireReceiver);
            }
                BattleUtil.AttackStu attackStu = new BattleUtil.AttackStu();
                GetDamage(damage, attackStu);
                if (damage.DamageF > 0)
                {
                    // Clamped at zero: a piece with 30 HP hit for 45 drops to 0, which takes the
                    // break branch below.
                    m_currentHp = Mathf.Max(m_currentHp - damage.DamageF, 0);
                }
                if (m_currentHp <= 0)
                {
                    AudioMusicManager.Play3DEffectByID("fight_stone_broken",m_audio);
                    vp_GlobalEvent<int>.Send("GUIDE_START", 13);
                    m_boomEffect.GetComponent<ParticleSystem>().Play();
                    Disappear(this.gameObject);
                    checkOtherBreak();
                }
                else
                {
                    TimerUtil.In(0.25f, HitVoice);
                }
        }
    }

    void GetDamage(DamageInfo damage, BattleUtil.AttackStu attackStu)
    {
        //消除伤害加成
        float deleteAttackWeight = 0;
        BattleUtil.Instance.GetAttackStu(damage, attackStu);
        // Attack is floored at 1 before the multipliers, then an integer from 0 to 4 is added:
        // attack 10, weight 1.5 and crit 2 give 30 to 34.
        float tempDamage = Mathf.Max(attackStu.attack - deleteAttackWeight, 1) * attackStu.attackWeight * attackStu.critDamage + Random.Range(0, 5);
        damage.DamageF = tempDamage;
    }

    void HitVoice()
    {

    }
    void checkOtherBreak()
    {
        // Breaking piece 1, 3 or 5 also hides piece 2, 4 or 6; any other name hides nothing else.
        if (this.gameObject.name == "break_1")
        {
            Disappear(this.gameObject.transform.parent.Find("break_2").gameObject);
        }
        if (this.gameObject.name == "break_3")
        {
            Disappear(this.gameObject.transform.parent.Find("break_4").gameObject);
        }
        if (this.gameObject.name == "break_5")
        {
            Disappear(this.gameObject.transform.parent.Find("break_6").gameObject);
        }
    }

    void Disappear(GameObject o)
    {
        // The piece is deactivated, not destroyed, so its DAMAGE registration stays and BlindageHP
        // can find and re-enable it.
        o.SetActive(false);
    }
    void OnDestroy()
    {
        vp_TargetEvent<DamageInfo>.Unregister(gameObject, EventName.DAMAGE, Damage);
    }
}
