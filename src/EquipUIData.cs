/*
 * The constructor finds the part's top level from equip_up and starts the part at level 1. m_isMax
 * and the two level rows stay unset until SetEquipMaxState and SetUpData run; LevelUp and
 * OnceMaxLevel run them in that order. The upgrade checks read m_nowData, so SetUpData must run
 * before them. CheckUpgradeCondition asks for a level below the top, the current cost row's
 * materials and enough gold. CostMater then takes the materials, and CanSuccess rolls the level's
 * chance.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

// One equipment part (eye, armor, ...) in the upgrade screen: its level and the equip_up rows of
// that level and of its top level. A row keyed equip_ID * 100 + level holds the price of the next
// level.
public class EquipUIData
{
    public struct ST_EQUIPINFO
    {
        public ObscuredInt m_level;
        public ObscuredInt m_need_gold;
        public ObscuredInt m_need_diamond;
        public string m_costID;
        public float m_success;
    }

    public ST_EQUIPINFO m_mainData;
    public ST_EQUIPINFO m_nowData;
    public ST_EQUIPINFO m_maxData;
    public bool m_isMax;
    private int m_equipID;
    private int m_maxLevel;

    public EquipUIData(int equipID)
    {
        m_equipID = equipID;
        m_mainData.m_level = 1;
        CSVReader up = equip_up.Instance();
        for (int i = 0; i < up.num(); i++)
        {
            if (up.getInt(i, "equip_ID") == equipID)
            {
                // A part with no equip_up rows keeps a top level of 0.
                m_maxLevel = Mathf.Max(m_maxLevel, up.getInt(i, "equip_LV"));
            }
        }
    }

    public int GetEquipIndexByLevel(int level)
    {
        // For example, part 3 at level 7 reads row 307.
        return m_equipID * 100 + level;
    }

    public ST_EQUIPINFO GetEquipInfoById(int id)
    {
        string row = id.ToString();
        ST_EQUIPINFO info = new ST_EQUIPINFO();
        info.m_level = equip_up.Instance().getIntById(row, "equip_LV");
        info.m_need_gold = equip_up.Instance().getIntById(row, "equip_gold");
        info.m_need_diamond = equip_up.Instance().getIntById(row, "equip_diamond");
        info.m_costID = equip_up.Instance().getById(row, "cost_ID");
        info.m_success = equip_up.Instance().getFloatById(row, "equip_success");
        return info;
    }

    public void SetEquipMaxState()
    {
        m_isMax = m_mainData.m_level >= m_maxLevel;
    }

    public void SetUpData()
    {
        m_nowData = GetEquipInfoById(GetEquipIndexByLevel(m_mainData.m_level));
        m_maxData = GetEquipInfoById(GetEquipIndexByLevel(m_maxLevel));
    }

    // The materials are the slots of the cost row of the current level.
    public bool CheckMater()
    {
        CSVReader costs = cost.Instance();
        string costID = m_nowData.m_costID;
        // cost_type is the number of slots; a row with 0 slots passes.
        for (int i = 1; i <= costs.getIntById(costID, "cost_type"); i++)
        {
            if (ItemManager.instance.getItemNumById(costs.getIntById(costID, "obj_ID_" + i)) < costs.getIntById(costID, "obj_nub_" + i))
            {
                return false;
            }
        }
        return true;
    }

    public void CostMater()
    {
        CSVReader costs = cost.Instance();
        string costID = m_nowData.m_costID;
        for (int i = 1; i <= costs.getIntById(costID, "cost_type"); i++)
        {
            // Each slot's count is taken off through a negative AddItem; whether enough is held is
            // left to CheckMater.
            ItemManager.instance.AddItem(costs.getIntById(costID, "obj_ID_" + i), -costs.getIntById(costID, "obj_nub_" + i));
        }
    }

    public bool CanSuccess()
    {
        // Random.value lies in 0 to 1, so a success of 0.6 passes on rolls up to 0.6.
        return Random.value <= m_nowData.m_success;
    }

    public void LevelUp()
    {
        m_mainData.m_level = m_mainData.m_level + 1;
        SetEquipMaxState();
        SetUpData();
    }

    public void OnceMaxLevel()
    {
        m_mainData.m_level = m_maxLevel;
        SetEquipMaxState();
        SetUpData();
    }

    public bool CheckUpgradeCondition()
    {
        // The top-level test comes first, so a maxed part's materials and gold are never read.
        return !m_isMax && CheckMater() && PlayerDataManager.GetInstance().MoneyEnough(m_nowData.m_need_gold);
    }

    public int GetEquipCanUpCout()
    {
        // A top level of 10 at level 4 leaves 6.
        return m_maxLevel - m_mainData.m_level;
    }
}
