/// <summary>
/// End of a battle lost while the player lives, because a target escaped: the reason is shown,
/// then the battle fails, as in EndModeF1.
/// </summary>
public class EndModeF2 : EndModeF1
{
    private static EndModeF2 m_instance;

    public static new EndModeF2 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EndModeF2();
            }
            return m_instance;
        }
    }
}
