/*
 * Computes the hero's battle totals when constructed, and again whenever a piece of equipment is
 * upgraded. Each total starts from the hero row, adds the level growth row, then adds every
 * equipment row. An upgrade writes into the player's saved equipment array before the totals are
 * recomputed and saved.
 */
using CodeStage.AntiCheat.ObscuredTypes;

// The hero's battle values: his hero row, the growth of his level (hero_up row hero_ID * 1000 +
// level) and the bonuses of his equipment (equip_up rows equip_ID * 100 + level).
public class HeroData
{
    public ObscuredInt hero_total_HP;
    public ObscuredFloat hero_total_def;
    public ObscuredFloat hero_total_speed;
    public ObscuredFloat hero_total_crit;
    public ObscuredFloat hero_total_wpn;
    public ObscuredFloat hero_total_item_power;
    public ObscuredFloat hero_total_ExpAdd;
    // The weapon's crit damage multiplier (at least 1).
    public ObscuredFloat hero_cur_crit;
    public ObscuredInt hero_cur_weaponID;
    public ObscuredInt hero_cur_weaponStar;
    public ObscuredInt hero_Unique_weaponID;
    private int m_roleID;
    private int m_level;
    private ObscuredInt[] m_equipIDs;

    public HeroData(int roleID, int level, int weaponID, ObscuredInt[] equipIDs)
    {
        m_roleID = roleID;
        m_level = level;
        m_equipIDs = equipIDs;
        hero_cur_weaponID = weaponID;
        InitTotalData();
    }

    public void InitTotalData()
    {
        string heroRow = m_roleID.ToString();
        // Hero 2 at level 15 reads hero_up row 2015, so levels must stay below 1000 to keep rows
        // apart.
        string upRow = (m_roleID * 1000 + m_level).ToString();
        // HP is summed as floats and then truncated: 120 + 35.5 gives 155.
        hero_total_HP = (int)(Value(hero.Instance(), heroRow, "hero_HP") + Value(hero_up.Instance(), upRow, "hero_HP_add"));
        hero_total_def = Value(hero.Instance(), heroRow, "hero_def") + Value(hero_up.Instance(), upRow, "hero_def_add");
        hero_total_speed = Value(hero.Instance(), heroRow, "hero_speed") + Value(hero_up.Instance(), upRow, "hero_speed_add");
        hero_total_crit = Value(hero.Instance(), heroRow, "hero_crit") + Value(hero_up.Instance(), upRow, "hero_crit_add");
        hero_total_wpn = Value(hero.Instance(), heroRow, "hero_wpn") + Value(hero_up.Instance(), upRow, "hero_wpn_add");
        // Item power comes only from equipment, so it restarts at zero before the loop.
        hero_total_item_power = 0;
        foreach (ObscuredInt equipID in m_equipIDs)
        {
            string row = equipID.ToString();
            // Each piece's HP bonus is truncated on its own before it is added.
            hero_total_HP = hero_total_HP + (int)Value(equip_up.Instance(), row, "hero_HP_add");
            hero_total_def = hero_total_def + Value(equip_up.Instance(), row, "hero_def_add");
            hero_total_speed = hero_total_speed + Value(equip_up.Instance(), row, "hero_speed_add");
            hero_total_crit = hero_total_crit + Value(equip_up.Instance(), row, "hero_crit_add");
            hero_total_item_power = hero_total_item_power + Value(equip_up.Instance(), row, "hero_item_power_add");
        }
        // The EXP bonus comes only from VIP, not from the hero or equipment rows.
        hero_total_ExpAdd = VipManage.GetInstance().GetExpAdd();
        int weaponID = hero_cur_weaponID;
        // A weapon id above 10000, such as 12003, is divided by 1000 to 12 before the wpnConfig
        // lookup.
        if (weaponID > 10000)
        {
            weaponID /= 1000;
        }
        hero_cur_crit = UnityEngine.Mathf.Max(1f, wpnConfig.Instance().getFloatById(weaponID.ToString(), "crit_damage"));
    }

    // A missing row or cell adds nothing.
    private static float Value(CSVReader table, string row, string column)
    {
        // Negative cells are clamped to zero.
        return UnityEngine.Mathf.Max(0f, table.getFloatById(row, column));
    }

    public int GetHeroMaxHP()
    {
        return hero_total_HP;
    }

    // Battle EXP, raised by the EXP bonus, goes to the player.
    public void HeroAddExp(float exp)
    {
        // With an EXP bonus of 0.2, 50 EXP becomes (int)(50 * 1.2) = 60; any fraction is dropped.
        PlayerDataManager.GetInstance().AddExp((int)(exp * (1 + hero_total_ExpAdd)));
    }

    // Raises one of the player's equipment parts by some levels and saves it.
    public void UpgradeEquip(int index, int levels)
    {
        // The array is taken by reference from the player data, so the raise below changes the
        // saved equipment itself.
        m_equipIDs = PlayerDataManager.GetInstance().P_playerData.m_equipID;
        // The equipment level sits in the last two digits, so 305 raised by 2 becomes row 307; a
        // level going past 99 would run into another id.
        m_equipIDs[index] = m_equipIDs[index] + levels;
        InitTotalData();
        PlayerDataManager.GetInstance().SavePlayerData();
    }
}
