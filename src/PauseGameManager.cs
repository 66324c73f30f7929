using UnityEngine;

// Stops and restarts game time for boards shown over a battle.
public class PauseGameManager
{
    private static PauseGameManager m_instance;
    private float m_timeScale = 1f;

    public static PauseGameManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new PauseGameManager();
        }
        return m_instance;
    }

    public void PauseGame()
    {
        // A second pause keeps the scale saved by the first.
        if (Time.timeScale != 0)
        {
            m_timeScale = Time.timeScale;
        }
        Time.timeScale = 0;
    }

    public void ResumeGame()
    {
        Time.timeScale = m_timeScale;
    }
}
