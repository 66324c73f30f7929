using UnityEngine;

// The collection activity as the server last reported it. A new round of the activity (a new
// activity id) starts its ticket count again from zero.
public class CollectionManager
{
    private const string ACT_KEY = "CollectActID";
    // The ticket item the collection activity counts, as 7002 is the turntable's.
    private const int TICKET_ITEM = 7001;
    private static CollectionManager m_instance = new CollectionManager();

    public CollectActiveInfo CollectActivityInfo;

    public static CollectionManager Instance
    {
        get { return m_instance; }
    }

    public void NewActJudge(pvp.GetActiveInfoRes _res)
    {
        if (PlayerPrefs.GetInt(ACT_KEY, 0) != _res.newest_active_id)
        {
            PlayerPrefs.SetInt(ACT_KEY, _res.newest_active_id);
            ItemManager.instance.SetItemNum(TICKET_ITEM, 0);
        }
    }
}
