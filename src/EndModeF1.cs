/// <summary>
/// End of a battle lost while the player lives, because someone to be protected died: the reason
/// is shown, then the battle fails.
/// </summary>
public class EndModeF1
{
    private const float FAIL_DELAY = 2f;

    private static EndModeF1 m_instance;

    public static EndModeF1 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EndModeF1();
            }
            return m_instance;
        }
    }

    // _model is the character whose death lost the battle, _reason the text shown for it.
    public void SetModel(EnemyModel _model, string _reason)
    {
        BattleUIManager.Instance.ShowTips(string.Empty, _reason);
        TimerUtil.In(FAIL_DELAY, Fail);
    }

    private void Fail()
    {
        vp_GlobalEvent.Send(EventName.GAMEFAIL_NODEAD);
    }
}
