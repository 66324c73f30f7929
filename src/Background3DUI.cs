/*
 * Shows or hides the PanelBg and playerPanel children together on the SHOWBACKGROUND_3D and
 * HIDEBACKGROUND_3D global events. It registers in Awake and unregisters in OnDestroy, so a
 * destroyed instance gets no callbacks.
 */
using UnityEngine;

public class Background3DUI : MonoBehaviour {


    private GameObject bgGo;
    private GameObject playerGo;
    void Awake()
    {
        bgGo = transform.Find("PanelBg").gameObject;

        playerGo = transform.Find("playerPanel").gameObject;

        vp_GlobalEvent.Register(EventName.SHOWBACKGROUND_3D, OnShow);

        vp_GlobalEvent.Register(EventName.HIDEBACKGROUND_3D, OnHide);
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.SHOWBACKGROUND_3D, OnShow);

        vp_GlobalEvent.Unregister(EventName.HIDEBACKGROUND_3D, OnHide);
    }


    void OnShow()
    {
        // activeInHierarchy is also false when a parent is inactive; SetActive(true) is then
        // called, but the child stays hidden.
        if (!bgGo.activeInHierarchy)
        {
            bgGo.SetActive(true);
        }

        if (!playerGo.activeInHierarchy)
        {
            playerGo.SetActive(true);
        }
    }

    void OnHide()
    {
        if (bgGo.activeInHierarchy)
        {
            bgGo.SetActive(false);
        }

        if (playerGo.activeInHierarchy)
        {
            playerGo.SetActive(false);
        }
    }

   

}
