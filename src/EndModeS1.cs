/// <summary>
/// End of a won battle: the camera plays its victory move, then the mode's success board is
/// raised.
/// </summary>
public class EndModeS1
{
    private const float BOARD_DELAY = 2.5f;

    private static EndModeS1 m_instance;

    public static EndModeS1 Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new EndModeS1();
            }
            return m_instance;
        }
    }

    // The escaping enemies a dark-kill level asked for; 0 in the other modes.
    public int TotalCount { get; set; }

    // _model is the enemy whose death won the battle.
    public void SetModel(EnemyModel _model)
    {
        if (TotalCount > 0)
        {
            BattleUIManager.Instance.ShowTips(string.Empty, TotalCount + "/" + TotalCount);
            TotalCount = 0;
        }
        vp_GlobalEvent.Send(EventName.GAMESUCESS);
        TimerUtil.In(BOARD_DELAY, ShowBoard);
    }

    private void ShowBoard()
    {
        vp_GlobalEvent.Send(EventName.POPSUCESSBOARD);
    }
}
