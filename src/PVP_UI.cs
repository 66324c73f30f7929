using UnityEngine;

// The versus screen: its first page, and the page where a versus battle is chosen.
public class PVP_UI : MonoBehaviour
{
    public void GotoPVPMode()
    {
        GlobalData.m_ExitToFrom = 1;
        GlobalLevelData.Instance.SetModeType(EN_MODETYPE.E_PvpAsyn);
        transform.Find("MainPanel").gameObject.SetActive(false);
        transform.Find("PVPPanel").gameObject.SetActive(true);
    }
}
