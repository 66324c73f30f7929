using UnityEngine;

// The Valentine activity window, made the first time it opens in a scene.
public class ValentineMgr
{
    private static ValentineMgr m_instance = new ValentineMgr();
    private GameObject m_ui;

    public static ValentineMgr Instance
    {
        get { return m_instance; }
    }

    public void ShowUI()
    {
        AudioMusicManager.PlayEffectByID("UI_button");
        if (m_ui == null)
        {
            m_ui = Object.Instantiate(Resources.Load("PreLoadUI/ValentineCanvas")) as GameObject;
        }
        m_ui.SetActive(true);
    }
}
