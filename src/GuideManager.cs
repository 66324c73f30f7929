using System.Collections.Generic;
using UnityEngine;

// The guide's mode (normal play, or a step that hands out the guide weapon) and the guide the
// scripts asked for last. Made at game start; it follows the GUIDE_START and GUIDE_FINISH events,
// and a guide that was finished does not start again.
public class GuideManager
{
    public enum GuideMode
    {
        NormalMode = 0,
        WeaponMode = 3,
    }

    private const string SAVE_KEY = "GuideMode";
    public static bool is_guide_debug = false;
    private static GuideManager m_instance;
    private GuideMode m_mode;
    private int m_currentID;
    private List<int> m_finished = new List<int>();

    public static GuideManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideManager();
        }
        return m_instance;
    }

    private GuideManager()
    {
        m_mode = (GuideMode)PlayerPrefs.GetInt(SAVE_KEY, (int)GuideMode.NormalMode);
        vp_GlobalEvent<int>.Register("GUIDE_START", OnGuideStart);
        vp_GlobalEvent<int>.Register("GUIDE_FINISH", OnGuideFinish);
    }

    private void OnGuideStart(int id)
    {
        if (!m_finished.Contains(id))
        {
            m_currentID = id;
        }
    }

    private void OnGuideFinish(int id)
    {
        if (id == m_currentID)
        {
            m_currentID = 0;
            m_finished.Add(id);
        }
    }

    public void SetGuideModeStatus(GuideMode mode)
    {
        m_mode = mode;
        PlayerPrefs.SetInt(SAVE_KEY, (int)mode);
    }

    public void SetGuideModeStatus(int mode)
    {
        SetGuideModeStatus((GuideMode)mode);
    }

    public int GetCurrentID()
    {
        return m_currentID;
    }

    // Activities pop up only in normal play with no guide running.
    public bool isShowActivity()
    {
        return m_mode == GuideMode.NormalMode && m_currentID == 0;
    }

    // Back in the main menu, a guide whose row allows it ("skipNext") is dropped.
    public void skipGuideNext()
    {
        if (m_currentID != 0 && guide.Instance().getIntById(m_currentID.ToString(), "skipNext") == 1)
        {
            m_currentID = 0;
        }
    }
}
