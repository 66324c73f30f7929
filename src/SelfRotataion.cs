/*
 * Sets the object's local x to -12 and scales it to match the current weapon data index. It
 * rescales whenever WEAPONUIREFRESH fires; the handler is registered in Start and unregistered in
 * OnDestroy.
 */
using UnityEngine;

public class SelfRotataion : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
        transform.localPosition = new Vector3(-12, transform.localPosition.y, transform.localPosition.z);
        vp_GlobalEvent.Register(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
        SetUiWeaponScale();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetUiWeaponScale()
    {
        // Indexes outside 0 to 8 leave the scale unchanged; for example, index 4 gives a scale of
        // 6 on each axis.
        switch (WeaponDataManager.instance.m_currentDataIndex)
        {
            case 0:
                transform.localScale = new Vector3(9f, 9f, 9f);
                break;
            case 1:
            case 2:
                transform.localScale = new Vector3(8f, 8f, 8f);
                break;
            case 3:
            case 4:
            case 5:
                transform.localScale = new Vector3(6f, 6f, 6f);
                break;
            case 6:
            case 7:
            case 8:
                transform.localScale = new Vector3(7f, 7f, 7f);
                break;
        }
    }

    void OnDestroy()
    {
        vp_GlobalEvent.Unregister(EventName.WEAPONUIREFRESH, SetUiWeaponScale);
    }
}
