using UnityEngine;

// Base of the activity panels (ActModeOne, ActModeTwo, ...): each sets its mode number in Awake,
// and each time the panel is shown it is refreshed with that mode's activity from the act data.
public class UIActMode : MonoBehaviour
{
    protected Transform m_trans;
    protected int m_modeID;

    public virtual void Awake()
    {
        m_trans = transform;
    }

    void OnEnable()
    {
        UDAct act = UDActMgr.GetActByMode(m_modeID);
        if (act != null)
        {
            gameObject.SendMessage("Refresh", act);
        }
    }
}
