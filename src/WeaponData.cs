using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// A weapon's battle values as the weapon tables give them; enemies and cannons read theirs from
// wpnConfig, the player's HeroWeaponData from its star row and level.
public class WeaponData
{
    // The wpn_type values of the weapon tables.
    public enum E_WPN_TYPE
    {
        Rifle = 1,
        Snipe = 2,
        Machi = 3,
        Gun = 4,
    }

    public ObscuredInt wpn_type;
    public string wpn_model;
    public ObscuredFloat Weapon_fire_power;
    public ObscuredFloat Weapon_crit;
    public ObscuredFloat Crit_damage;
    public ObscuredFloat headshot_damage;

    public void LoadDataById(string id)
    {
        LoadRow(wpnConfig.Instance(), id);
    }

    protected void LoadRow(CSVReader table, string row)
    {
        wpn_type = table.getIntById(row, "wpn_type");
        wpn_model = table.getById(row, "wpn_model");
        Weapon_fire_power = table.getFloatById(row, "fire_power");
        Weapon_crit = table.getFloatById(row, "crit");
        Crit_damage = table.getFloatById(row, "crit_damage");
        headshot_damage = table.getFloatById(row, "headshot_damage");
    }

    // Sniper weapons carry a laser sight in the owner's laser slot.
    public void CreateLaser(GameObject owner, Transform slot)
    {
        if (wpn_type != (int)E_WPN_TYPE.Snipe)
        {
            return;
        }
        GameObject laser = Object.Instantiate(Resources.Load("effect/" + ResoucesLoading.LASER1), slot.position, slot.rotation) as GameObject;
        laser.transform.SetParent(slot);
    }
}
