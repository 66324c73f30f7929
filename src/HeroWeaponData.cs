/*
 * Fills the player's weapon from config tables in two steps. LoadDataById finds the owned gun and
 * passes its weapon id, part level and star to LoadDataByIdAndLevel. That method keys wpn_star by
 * "id_star", takes the combat stats for that level from WeaponDataManager, and reads the handling
 * values, mesh effect and skill. It then looks for a special bullet the player holds. Loading
 * overwrites Weapon_crit, so PlayerAdd must come after it or the hero's bonus is lost.
 */
using CodeStage.AntiCheat.ObscuredTypes;

// The player's weapon: the stats of its wpn_star row at its part level, the handling values of
// that row, its skill, and the special bullet the player holds for it.
public class HeroWeaponData : WeaponData
{
    public class SpecialBullet
    {
        public float Percent_damage;
        public float fixed_damage;
    }

    public GunData gunData;
    public string wpnStarID;
    public int Weapon_all_combat;
    public string wpn_Mesh_effect;
    public ObscuredFloat Weapon_recoil;
    public float aim_fov;
    public float aim_angle;
    public float stability_angle;
    public float max_value;
    public float up_value;
    public float down_value;
    public float shake_value;
    public float back_speed;
    public int skillID;
    public int skillLevel;
    public bool m_IsLoadSpecialBullet;
    public SpecialBullet BulletItem;

    // An owned gun, by its unique id.
    public void LoadDataById(int uniqueID)
    {
        gunData = GunDataManager.Instance.QueryGun(uniqueID);
        // The part level is looked up by weapon id, so every gun with the same weapon id gets the
        // same level.
        LoadDataByIdAndLevel(gunData.WeaponID.ToString(), WeaponDataManager.instance.GetParts(gunData.WeaponID).m_gunLevel, gunData.WeaponStar);
    }

    public void LoadDataByIdAndLevel(string id, int level, int star)
    {
        // For example, id "1001" with star 3 gives the row key "1001_3".
        wpnStarID = id + "_" + star;
        CSVReader table = wpn_star.Instance();
        LoadRow(table, wpnStarID);
        // These levelled stats are assigned after LoadRow, so they replace any values LoadRow set
        // for the same fields.
        ST_WEAPON total = WeaponDataManager.instance.GetAssignWeaponData(wpnStarID, level);
        Weapon_fire_power = (float)total.Attack;
        Weapon_crit = (float)total.Crit;
        Weapon_recoil = (float)total.Recoil;
        Weapon_all_combat = (int)total.CE;
        aim_fov = table.getFloatById(wpnStarID, "aim_fov");
        aim_angle = table.getFloatById(wpnStarID, "aim_angle");
        stability_angle = table.getFloatById(wpnStarID, "stability_angle");
        max_value = table.getFloatById(wpnStarID, "max_value");
        up_value = table.getFloatById(wpnStarID, "up_value");
        down_value = table.getFloatById(wpnStarID, "down_value");
        shake_value = table.getFloatById(wpnStarID, "shake_value");
        back_speed = table.getFloatById(wpnStarID, "back_speed");
        // Mesh effect and skill are keyed by the plain id, not the star key, so every star of a
        // weapon shares them.
        wpn_Mesh_effect = wpnConfig.Instance().getById(id, "Mesh_effect");
        skillID = wpnConfig.Instance().getIntById(id, "skill_ID");
        skillLevel = SkillConfig.Instance().getIntById(skillID.ToString(), "skill_level");
        LoadSpecialBullet(id);
    }

    private void LoadSpecialBullet(string id)
    {
        // The flag is reset so a result from an earlier load does not carry over.
        m_IsLoadSpecialBullet = false;
        CSVReader bullets = item_special_bullet.Instance();
        for (int i = 0; i < bullets.num(); i++)
        {
            // The loop never breaks, so if several held rows match this weapon, the last one in
            // table order wins.
            if (bullets.get(i, "wpn_ID") == id && ItemManager.instance.getItemNumById(bullets.getInt(i, "item_ID")) > 0)
            {
                m_IsLoadSpecialBullet = true;
                BulletItem = new SpecialBullet();
                BulletItem.Percent_damage = bullets.getFloat(i, "Percent_damage");
                BulletItem.fixed_damage = bullets.getFloat(i, "fixed_damage");
            }
        }
    }

    // The hero's crit from his equipment adds to the weapon's.
    public void PlayerAdd(HeroData hero)
    {
        WeaponCritAdd(hero.hero_total_crit);
    }

    public void WeaponCritAdd(float value)
    {
        // Calls add up: crit 10 with two calls of 5 ends at 20.
        Weapon_crit = Weapon_crit + value;
    }
}
