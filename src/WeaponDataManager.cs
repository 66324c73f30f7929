using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

// The weapons' stats by star row and part level, the part level of every weapon of wpnConfig
// (saved under the key UIGunLevel writes), and the owned guns through GunDataManager.
public class WeaponDataManager
{
    public class WeaponPart
    {
        public int m_weaponUniteID;
        public int m_weaponUniteCount;
        public ObscuredInt m_gunLevel;
    }

    public const int WEAPON_TYPE_NUM = 3;
    private const int MAX_LEVEL = 40;
    public static WeaponDataManager instance = new WeaponDataManager();
    public WeaponPart[] m_parts = new WeaponPart[0];
    // The weapon shown in the weapon screen.
    public int m_currentDataIndex;

    // Loads the owned guns and every weapon's part level; a part's unit count is the number of
    // parts its wpnConfig row lists.
    public void weaponDataInitLocal()
    {
        GunDataManager.Instance.InitData();
        CSVReader config = wpnConfig.Instance();
        m_parts = new WeaponPart[config.num()];
        for (int i = 0; i < m_parts.Length; i++)
        {
            WeaponPart part = new WeaponPart();
            part.m_weaponUniteID = config.getInt(i, "wpn_ID");
            for (int n = 1; n <= 7; n++)
            {
                string partID = config.get(i, "wpn_parts_" + n);
                if (!string.IsNullOrEmpty(partID) && partID != "-1")
                {
                    part.m_weaponUniteCount++;
                }
            }
            part.m_gunLevel = PlayerPrefs.GetInt(part.m_weaponUniteID.ToString() + part.m_weaponUniteCount + "GunLevel", 1);
            m_parts[i] = part;
        }
    }

    public WeaponPart GetParts(int weaponID)
    {
        return System.Array.Find(m_parts, p => p.m_weaponUniteID == weaponID);
    }

    // The star row's own stats plus the growth of the given part level.
    public ST_WEAPON GetAssignWeaponData(string wpnStarID, int level)
    {
        CSVReader star = wpn_star.Instance();
        ST_WEAPON data = GunLevelManager.Instance.GetWeaponData(wpnStarID, level);
        data.CE += star.getIntById(wpnStarID, "wpn_combat");
        data.Attack += star.getIntById(wpnStarID, "fire_power");
        data.Penetrate += star.getFloatById(wpnStarID, "penetrate");
        data.Crit += star.getFloatById(wpnStarID, "crit");
        data.FireRate += star.getFloatById(wpnStarID, "fire_rate");
        data.MagazineSize += star.getIntById(wpnStarID, "magazine_size");
        data.ReloadSpeed += star.getFloatById(wpnStarID, "reload_speed");
        data.Accuracy += star.getFloatById(wpnStarID, "accuracy");
        data.Recoil += star.getFloatById(wpnStarID, "recoil");
        return data;
    }

    public ST_WEAPON GetWeaponData(string wpnStarID)
    {
        int weaponID = wpn_star.Instance().getIntById(wpnStarID, "wpn_ID");
        return GetAssignWeaponData(wpnStarID, GetParts(weaponID).m_gunLevel);
    }

    // The weapon at its highest star and top level.
    public ST_WEAPON GetMaxStarWeaponMaxData(string wpnStarID)
    {
        CSVReader star = wpn_star.Instance();
        string maxStarID = star.getById(wpnStarID, "wpn_ID") + "_" + star.getById(wpnStarID, "highest_star");
        return GetAssignWeaponData(maxStarID, MAX_LEVEL);
    }

    // Of the lease guns (items of type 5, whose id_star names the gun), the one of highest CE.
    public HeroWeaponData GetMaxCeWithLeaseWeapon()
    {
        HeroWeaponData best = null;
        CSVReader table = items.Instance();
        for (int i = 0; i < table.num(); i++)
        {
            if (table.getInt(i, "items_type") != 5)
            {
                continue;
            }
            string[] idStar = table.get(i, "id_star").Split('_');
            HeroWeaponData data = new HeroWeaponData();
            data.LoadDataByIdAndLevel(idStar[0], 1, int.Parse(idStar[1]));
            if (best == null || data.Weapon_all_combat > best.Weapon_all_combat)
            {
                best = data;
            }
        }
        return best;
    }

    // Type index 0..2 is wpn_type 1..3: true when an owned gun of that type can be upgraded.
    public bool IsWeaponTypeUp(int typeIndex)
    {
        foreach (GunData gun in GunDataManager.Instance.GetTotalGunData())
        {
            if (gun.WeaponType == typeIndex + 1 && GunLevelManager.Instance.CanUpgradeByWeaponStarID(gun.WeaponID + "_" + gun.WeaponStar))
            {
                return true;
            }
        }
        return false;
    }

    public bool IsNoHaveGunById(int weaponID)
    {
        return GunDataManager.Instance.GetSameGun(weaponID) <= 0;
    }

    // A new gun comes at the lowest star wpn_star has for it.
    public void weaponUnLock(int weaponID)
    {
        CSVReader stars = wpn_star.Instance();
        int star = int.MaxValue;
        for (int i = 0; i < stars.num(); i++)
        {
            if (stars.getInt(i, "wpn_ID") == weaponID)
            {
                star = Mathf.Min(star, stars.getInt(i, "wpn_star"));
            }
        }
        GunDataManager.Instance.AddGun(weaponID, star == int.MaxValue ? 1 : star);
        vp_GlobalEvent.Send(EventName.WEAPONUIREFRESH);
    }

    // Stars above the fifth are drawn red.
    public void SetStars(Image star, int starCount)
    {
        star.color = starCount > 5 ? Color.red : Color.white;
    }
}
