// The turntable activity as the server last reported it. A new round of the activity (a new
// activity id) clears the turntable tickets (item 7002) of the previous one.
public class TurnActManager
{
    private const int TICKET_ITEM = 7002;
    private static TurnActManager m_instance = new TurnActManager();

    public TurntableActiveInfo TurnActivityInfo;

    public static TurnActManager Instance
    {
        get { return m_instance; }
    }

    public void NewActJudge(pvp.GetActiveInfoRes _res)
    {
        if (SaveManager.Instance.GetTurnActID() != _res.newest_active_id)
        {
            SaveManager.Instance.SaveTurnActID(_res.newest_active_id);
            ItemManager.instance.SetItemNum(TICKET_ITEM, 0);
        }
    }
}
