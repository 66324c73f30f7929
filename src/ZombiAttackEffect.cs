using UnityEngine;

/// <summary>
/// Claw marks over the battle screen when a zombie's swing hits the player; the swing direction
/// picks the mark, "Attack0", "Attack1"... under this panel.
/// </summary>
public class ZombiAttackEffect : MonoBehaviour
{
    private const float SHOW_TIME = 0.6f;

    private GameObject m_mark;
    private float m_leftTime;

    void Awake()
    {
        vp_GlobalEvent<EnemyModel, int>.Register(EventName.SHOW_ZOMBIE_ATTACK, ShowAttack);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<EnemyModel, int>.Unregister(EventName.SHOW_ZOMBIE_ATTACK, ShowAttack);
    }

    private void ShowAttack(EnemyModel _enemy, int _dir)
    {
        if (m_mark != null)
        {
            m_mark.SetActive(false);
        }
        Transform mark = transform.Find("Attack" + _dir);
        if (mark == null)
        {
            return;
        }
        m_mark = mark.gameObject;
        m_mark.SetActive(true);
        m_leftTime = SHOW_TIME;
    }

    void Update()
    {
        if (m_mark == null)
        {
            return;
        }
        m_leftTime -= Time.deltaTime;
        if (m_leftTime <= 0)
        {
            m_mark.SetActive(false);
            m_mark = null;
        }
    }
}
