using UnityEngine;

// The weapon screen: shows one gun, owned or only previewed, in its level-up panel and as the
// turning model (WeaponDataManager.m_currentDataIndex is its wpnConfig row).
public class WeaponCanvasUI : MonoBehaviour
{
    private bool m_isShown;

    // Opened with no gun chosen (the lobby's weapons button), it shows the equipped gun.
    void Start()
    {
        if (!m_isShown)
        {
            ShowGun(1, (int)PlayerDataManager.GetInstance().P_weaponData[0].m_weaponID);
        }
    }

    public void SetUiData(GunData _data)
    {
        m_isShown = true;
        CSVReader config = wpnConfig.Instance();
        for (int i = 0; i < config.num(); i++)
        {
            if (config.getInt(i, "wpn_ID") == _data.WeaponID)
            {
                WeaponDataManager.instance.m_currentDataIndex = i;
            }
        }
        UIGunLevel level = GetComponentInChildren<UIGunLevel>(true);
        if (level != null)
        {
            level.SetUIData(_data);
        }
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }

    // A gun the player does not own, at the given star.
    public void SetUiData(int _weaponID, int _star)
    {
        GunData data = new GunData();
        data.WeaponID = _weaponID;
        data.WeaponStar = _star;
        SetUiData(data);
    }

    // _type is the weapon type (1 to 3) of the gun, shown owned or at its highest star.
    public void ShowGun(int _type, int _weaponID)
    {
        if (wpnConfig.Instance().getIntById(_weaponID.ToString(), "wpn_type") != _type)
        {
            return;
        }
        GunData data = GunDataManager.Instance.GetGunDataByWeaponID(_weaponID);
        if (data != null)
        {
            SetUiData(data);
        }
        else
        {
            SetUiData(_weaponID, wpnConfig.Instance().getIntById(_weaponID.ToString(), "highest_star"));
        }
    }
}
