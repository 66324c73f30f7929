using UnityEngine;

// The wealth activity of the money activity menu: each join (a WealthActivity row, in order) costs
// its diamonds and pays back a random amount between its lowest and highest; joining needs the
// recharge (MoneyActivityChange.m_rmb) of the row's jomin_limit.
public class WealthChange : MonoBehaviour
{
    // Joins made so far, and the diamonds each join paid back.
    public static int m_wealthIndex = 0;
    public static int[] m_getDiamonds = new int[0];
    private static bool m_isOpen = false;

    // Sizes the saved results to the table, before MoneyActivitySave loads them.
    public static void UpdateData()
    {
        int size = WealthActivity.Instance().num();
        if (m_getDiamonds.Length != size)
        {
            m_getDiamonds = new int[size];
        }
    }

    public static void OpenWealthActivity()
    {
        if (!m_isOpen)
        {
            // The money activity menu is hidden while this window is open.
            MoneyActivityChange.m_moneyActivity.SetActive(false);
            m_isOpen = true;
            GameObject go = Instantiate(Resources.Load("MoneyActivity/wealthActivity"), Vector3.zero, Quaternion.identity) as GameObject;
            go.name = "wealthActivity";
        }
    }

    public void JoinBtn()
    {
        if (m_wealthIndex >= m_getDiamonds.Length)
        {
            return;
        }
        string id = (m_wealthIndex + 1).ToString();
        CSVReader csv = WealthActivity.Instance();
        if (MoneyActivityChange.m_rmb < csv.getIntById(id, "jomin_limit"))
        {
            return;
        }
        int cost = csv.getIntById(id, "diamond_cost");
        if (!PlayerDataManager.GetInstance().DiamondsChange(-cost))
        {
            PresentModel.m_isDeficiency = true;
            DataReportManager.instance.POP_PLACE = DataReportManager.EN_ITEMSOURCE.ITEM_WEALTHACTIVITY;
            PopUiManager.GetInstance().ShowBigDiamond();
            return;
        }
        int get = Random.Range(csv.getIntById(id, "diamond_get_lowest"), csv.getIntById(id, "diamond_get_highest") + 1);
        PlayerDataManager.GetInstance().DiamondsChange(get);
        m_getDiamonds[m_wealthIndex] = get;
        m_wealthIndex++;
        MoneyActivitySave.SaveAll();
        vp_GlobalEvent.Send(EventName.MONEY_ACTIVITY_UPDATE_UI);
    }

    public void CloseWealthActivity()
    {
        m_isOpen = false;
        Destroy(GameObject.Find("wealthActivity"));
        MoneyActivityChange.m_moneyActivity.SetActive(true);
    }
}
