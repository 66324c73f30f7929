// States that guide rows wait for (guide_manager's StateID): 1 the select-mode screen has finished
// its entrance, 2 a weapon was levelled up.
public class GuideStateManager
{
    private static GuideStateManager m_instance;

    public bool isSelectModeOver;
    private bool m_isLevelUpWpn;

    public static GuideStateManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GuideStateManager();
        }
        return m_instance;
    }

    public void setLevelUpWpnTrue()
    {
        m_isLevelUpWpn = true;
    }

    public void LevelStartClearState()
    {
        isSelectModeOver = false;
        m_isLevelUpWpn = false;
    }

    public bool IsState(int id)
    {
        switch (id)
        {
            case 1:
                return isSelectModeOver;
            case 2:
                return m_isLevelUpWpn;
            default:
                return true;
        }
    }
}
