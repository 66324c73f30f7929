using UnityEngine;

// Keeps the guide step reached across starts.
public class GuideSaveManager
{
    private const string STEP_KEY = "GuideStep";
    private static GuideSaveManager m_instance;

    public static GuideSaveManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideSaveManager();
        }
        return m_instance;
    }

    public void saveStep()
    {
        PlayerPrefs.SetInt(STEP_KEY, GuideSystem.Instance().Step);
        PlayerPrefs.Save();
    }

    // -1 when no step was saved yet.
    public int loadStep()
    {
        return PlayerPrefs.GetInt(STEP_KEY, -1);
    }
}
