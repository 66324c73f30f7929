using UnityEngine;

// Versus values worked out from the player's data and the PVP tables.
public class PVP_PublicMethod
{
    // The combat value of the weapon in hand.
    public static int GetWeaponPower()
    {
        return PlayerDataManager.GetInstance().m_weaponData[0].Weapon_all_combat;
    }

    // The hero's defence at their level, equipment included.
    public static int GetDefensePower()
    {
        PlayerDataManager player = PlayerDataManager.GetInstance();
        return (int)player.GetHeroDataByLevel(player.P_playerData.m_level).hero_total_def;
    }

    public static int GetFightCapital()
    {
        return GetWeaponPower() + GetDefensePower();
    }

    // The id of the highest division whose total_points the score has reached (rows in ascending
    // order; the first one is reached from 0).
    public static int GetDivision(int score)
    {
        CSVReader points = PVP_points.Instance();
        int division = points.getInt(0, PVP_points._ID);
        for (int i = 1; i < points.num() && score >= points.getInt(i, PVP_points._total_points); i++)
        {
            division = points.getInt(i, PVP_points._ID);
        }
        return division;
    }

    public static Sprite GetDivisionLogo(int division)
    {
        return IconManager.Instance.GetSpriteByImgName(PVP_points.Instance().getById(division.ToString(), PVP_points._Division_pic));
    }
}
