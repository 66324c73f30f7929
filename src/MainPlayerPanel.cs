/*
 * Shows the selected character's model on this panel. Start loads the saved role, and the
 * CHANG_CHARACTER event, registered from Awake to OnDestroy, switches it; both go through
 * ChangeRole, which loads a prefab via ResourcesMgr and hands it to ShowPlayer. ShowPlayer
 * destroys the previous clone and parents a fresh one with a fixed pose, so one model is shown at
 * a time.
 */
using System;
using UnityEngine;
using static GameDefine;
using MIRELIX;

public class MainPlayerPanel : MonoBehaviour
{
    private GameObject m_MainPlayer;
    private ResourceRequest m_request;
    private bool m_Load;
    private CHARACTER m_role;

    void Awake()
    {
        vp_GlobalEvent<CHARACTER>.Register(EventName.CHANG_CHARACTER, ChangeRole);
    }

    void OnDestroy()
    {
        vp_GlobalEvent<CHARACTER>.Unregister(EventName.CHANG_CHARACTER, ChangeRole);
    }

    void Start()
    {
        ChangeDefault();
    }

    private void ChangeDefault()
    {
        int type = SaveManager.Instance.LoadRole();

        CHARACTER role = (CHARACTER)type;
        ChangeRole(role);
    }

    private void ChangeRole(CHARACTER c)
    {
        m_role = c;
        ResourcesMgr res = this.gameObject.GetComponent<ResourcesMgr>();
        if (res == null)
        {
            res = this.gameObject.AddComponent<ResourcesMgr>();
        }
        // The path embeds the enum's integer value, e.g. a role of 2 loads
        // "actor/player/Player@UIPlayer_2_low".
        res.LoadSyn("actor/player/Player@UIPlayer_" + (int)c + "_low", Loadsuccess);
    }

    private void Loadsuccess(object _target)
    {
        this.ShowPlayer((GameObject)_target);
    }

    void ShowPlayer(GameObject _target)
    {
        if (this.m_MainPlayer != null)
        {
            Destroy(this.m_MainPlayer);
            this.m_MainPlayer = null;
        }

        this.m_MainPlayer = _target;
		if( m_MainPlayer != null )
		{
	        // The loaded asset is replaced by a clone, and the clone is what gets parented and
	        // later destroyed.
	        this.m_MainPlayer = UnityEngine.Object.Instantiate(this.m_MainPlayer) as GameObject;
	        this.m_MainPlayer.transform.SetParent(this.transform);
	        this.m_MainPlayer.transform.localPosition = new Vector3(-145f, -985f, 691.25f);
	        this.m_MainPlayer.transform.localEulerAngles = new Vector3(0, 180, 0);
	        this.m_MainPlayer.transform.localScale = new Vector3(700, 700, 700);
		}
    }
}
