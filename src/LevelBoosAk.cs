/*
 * Drives guide events from a boss's health once its model has loaded. While health is above zero
 * but under blood1 percent, it sends GUIDE_START with blood1_guide on every frame. It broadcasts
 * the health percentage whenever health changes. On level 1, it also makes a MACHI boss invincible
 * once near death.
 */
using UnityEngine;

public class LevelBoosAk:MonoBehaviour{
    EnemyModel m_model;
    int blood1;
    int blood1_guide;

    bool m_inspecial;
    float m_saveHp;
    void Awake()
    {
        m_model = this.GetComponent<EnemyModel>();
    }

    void OnDestroy()
    {
    }

    string enemyID = string.Empty;
    public void setEnemyID(string id)
    {
        enemyID = id;
    }
    /// <summary>
    /// Until this is called, blood1 is 0, so the threshold guide can never fire.
    /// </summary>
    public void setBlood(int blood1, int blood1_guide)
    {
        this.blood1 = blood1;
        this.blood1_guide = blood1_guide;
    }
    void LateUpdate()
    {
        if (!m_model.Loaded)
        {
            return;
        }
        // With blood1 set to 30 and enemy_HP set to 2000, the guide fires while health is between
        // 0 and 600.
        if (m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < blood1 * 0.01 * m_model.enemy_HP)
        {
            GuideManager.Instance().GetCurrentID();
            vp_GlobalEvent<int>.Send("GUIDE_START", blood1_guide);
        }

        if(m_saveHp != m_model.Enemy_CurrentHp)
        {
            m_saveHp = m_model.Enemy_CurrentHp;
            // Truncated: 450 of 2000 gives 22, sent as "id|22".
            int precent = (int)((m_model.Enemy_CurrentHp/m_model.enemy_HP)*100);           
            vp_GlobalEvent<string,string>.Send("GuideSystemEventName","BloodZonePrecent", enemyID + "|" + precent);
        }

        // Runs once, because m_inspecial stays set and the level-1 show flag is cleared.
        if (m_model.Enemy_CurrentHp > 0 && m_model.Enemy_CurrentHp < 0.1f* m_model.enemy_HP && !m_inspecial && GlobalLevelData.Instance.levelNum == 1
            && GuideSystem.m_level1BossIsShow &&m_model.enemy_type == (int)EnemyModel.E_ENEMY_TYPE.MACHI) 
        {
            GuideSystem.m_level1BossIsShow = false;
            m_inspecial = true;
            m_model.State = EnemyModel.E_ENEMY_STATE.Invincible;
            m_model.BehaviorTree.SetVariableValue("m_guidspecial", 1);
            vp_GlobalEvent.Send(EventName.PLAYER_DOWN_ACTION);
        }
    }
}
