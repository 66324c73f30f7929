/*
 * Runs an enemy's storm attack in three timed phases. InitSkill stores the settings and schedules
 * ShowWarning after earlyBt seconds. ShowWarning faces the target from GetEnemyTarget(3) and
 * spawns a warning marker. When the marker's earlyDt timer ends, Destroy removes it, spawns the
 * storm or slash effect and sets m_skilling. From then on, Update applies damage every frame until
 * skillDt runs out, then returns this object and the effect to ResoucesLoading and stops the
 * sound.
 */
using UnityEngine;

public class StormSkill : MonoBehaviour
{
    private Transform m_player;
    private float m_earlyDuration;
    private float m_skillDuration;
    private float m_skillScale;
    /// <summary>
    /// True only between the end of the warning and the end of the duration; it gates all work in
    /// Update.
    /// </summary>
    private bool m_skilling;
    private float m_skillDamage;
    private EnemyModel m_own;

    private AudioSource m_audio;
    GameObject m_effect;

    private void Awake()
    {
        m_audio = GetComponent<AudioSource>();
    }

    public void InitSkill(float earlyBt,float earlyDt,float skillDt,float skillScale,float skillDamage,EnemyModel own)
    {
        m_earlyDuration = earlyDt;
        m_skillDuration = skillDt;
        m_skillScale = skillScale;
        m_skilling = false;
        m_skillDamage = skillDamage;
        m_own = own;
        TimerUtil.In(earlyBt, ShowWarning);
    }

    void ShowWarning()
    {
        m_player = GameModeManager.Instance.GetEnemyTarget(3);
        if( m_player != null)
        {
            Vector3 _direction = m_player.position - transform.position;
            Quaternion _rot = Quaternion.LookRotation(_direction);
            transform.rotation = _rot;
            string _prefab_Name;
            bool _hasValue = EnemyEffectSheet.EffectSheet.TryGetValue("warn", out _prefab_Name);
            if (_hasValue)
            {
                GameObject _warnEffect = Instantiate(Resources.Load(_prefab_Name)) as GameObject;
                // The marker sits under the owner's first body point horizontally but at the
                // target's height, and is stretched on x by m_skillScale.
                _warnEffect.transform.position = new Vector3(m_own.BodyPoint[0].transform.position.x, m_player.position.y, m_own.BodyPoint[0].transform.position.z);
                _warnEffect.transform.LookAt(m_player);
                _warnEffect.transform.localScale = new Vector3(m_skillScale, 1, 1);
                TimerUtil.In(m_earlyDuration, Destroy, _warnEffect);
            }
        }
    }

    /// <summary>
    /// This is where the attack starts; it receives the warning object as the timer's argument.
    /// </summary>
    void Destroy(object obj)
    {
        UnityEngine.Object.Destroy((GameObject)obj);
        TimerUtil.CancelAll("ShowWarning");
        m_skilling = true;
        //特效初始化
        if (m_own.enemy_type == 22)
        {
            m_effect = ResoucesLoading.Instance.Instantiate("ef_M_zombie_boss1@storm");

            m_effect.transform.SetParent(m_own.HitPoint.transform);
            m_effect.transform.localPosition = Vector3.zero;
            m_effect.transform.localScale = Vector3.one;
            m_effect.transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            m_effect = ResoucesLoading.Instance.Instantiate("ef_dunwang@slash_1");

            m_effect.transform.position = m_own.transform.position;
            m_effect.transform.rotation = m_own.transform.rotation;
        }

        m_effect.gameObject.SetActive(true);
        AudioMusicManager.PlayEffectByID("Boss_Skill_Storm");
    }

    void Update()
    {
        if (!m_skilling)
            return;

        if (m_skillDuration < 0)
        {
            m_skilling = false;
            ResoucesLoading.Instance.Remove(this.transform);

            m_effect.gameObject.SetActive(false);
            ResoucesLoading.Instance.RestParent(m_effect.transform);
            ResoucesLoading.Instance.Remove(m_effect.transform);

            AudioMusicManager.StopEffectByID("Boss_Skill_Storm");
            return;
        }

        // Damage is not applied once: FireSkill runs on every frame while time remains.
        m_skillDuration -= Time.deltaTime;        
        FireSkill();
    }

    void FireSkill()
    {
        // m_player is set here because m_skilling is only raised by a warning created for a found
        // target. The current distance to that target is passed to AttackOneScope, together with
        // m_skillScale and the Police layer mask.
        float _distance = Vector3.Distance(m_player.position, transform.position);
        DamageInfo damageinfo = new DamageInfo(this, DamageInfo.DamageType.ZombieStorm, this.transform, m_skillDamage);
        BattleUtil.AttackOneScope(damageinfo, m_skillScale, 1 << Layers.Police, _distance);
    }
}
