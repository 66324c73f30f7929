using UnityEngine;

// Hands out the unique ids that tie each owned gun to its own skill record.
public class SkillDataManager
{
    private const string INDEX_KEY = "SkillUniqueIndex";
    private static SkillDataManager m_instance;
    private int m_index = PlayerPrefs.GetInt(INDEX_KEY, 0);

    public static SkillDataManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SkillDataManager();
            }
            return m_instance;
        }
    }

    // Weapons without a skill in wpnConfig get 0.
    public int GetSkillUniqueID(int weaponID)
    {
        int id = GetSkillUniqueIDNoSave(weaponID);
        PlayerPrefs.SetInt(INDEX_KEY, m_index);
        return id;
    }

    public int GetSkillUniqueIDNoSave(int weaponID)
    {
        if (wpnConfig.Instance().getIntById(weaponID.ToString(), "skill_ID") <= 0)
        {
            return 0;
        }
        return ++m_index;
    }
}
