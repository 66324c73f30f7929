/*
 * Holds the shared maximum HP for a cover object's breakable pieces. On each NEWLEVEL global event
 * it reloads that value from the level config and restores every child BlindageDamage.
 */
using UnityEngine;
public class BlindageHP : MonoBehaviour
{
    [SerializeField]
    float m_maxHp;
    public float MaxHp
    {
        get { return m_maxHp; }
        set { m_maxHp = value; }
    }
    void Awake()
    {
        vp_GlobalEvent.Register(EventName.NEWLEVEL, ResetBlidage);
    }
    void ResetBlidage()
    {
        string blindageType = this.transform.parent.name;
       CSVReader m_csv= GlobalLevelData.Instance.GetLevelConfigData();
       string s = EnemyBornManager.Instance.GetLevelConfigId();
        // Only exact names match: a parent named barrier uses player_blindageHP, one named
        // blindage uses enemy_blindageHP, and any other name keeps the serialized value.
        if (blindageType.Equals("barrier"))
        {
            m_maxHp = m_csv.getFloatById(s, "player_blindageHP");
        }
        else if (blindageType.Equals("blindage"))
        {
            m_maxHp = m_csv.getFloatById(s, "enemy_blindageHP");
        }
        // includeInactive true also finds pieces hidden when they broke, so they can be
        // re-enabled.
        BlindageDamage[] damage = this.transform.GetComponentsInChildren<BlindageDamage>(true);
        for (int i = 0; i < damage.Length; i++)
        {
            damage[i].gameObject.SetActive(true);
            damage[i].CurrentHp = m_maxHp;
            damage[i].MaxHp = m_maxHp;
        }
    }
    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.NEWLEVEL, ResetBlidage);
    }
}
