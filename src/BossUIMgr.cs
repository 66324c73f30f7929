using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss bar of the battle screen: the boss's name and its health, shown while the boss lives.
/// </summary>
public class BossUIMgr : MonoBehaviour
{
    private EnemyModel m_boss;
    private Text m_name;
    private Image m_hp;

    void Awake()
    {
        m_name = transform.Find("BossName").GetComponent<Text>();
        m_hp = transform.Find("BossHp").GetComponent<Image>();
    }

    // The bar is hidden until a boss comes, so its Awake runs when it is shown.
    public void SetBoss(EnemyModel _boss)
    {
        gameObject.SetActive(true);
        m_boss = _boss;
        m_name.text = _boss.enemy_name;
        Update();
    }

    void Update()
    {
        if (m_boss == null)
        {
            return;
        }
        m_hp.fillAmount = m_boss.Enemy_CurrentHp / m_boss.enemy_HP;
        if (m_boss.Enemy_CurrentHp <= 0)
        {
            m_boss = null;
            gameObject.SetActive(false);
        }
    }
}
