/*
 * Keeps the player's saved state in memory and moves it to and from SaveManager and ObscuredPrefs.
 * The raw P_ data comes either from initDefaultData, which builds it from the initial_info table
 * and stores it straight away, or from LoadPlayerData. Init then derives m_playerData and
 * m_weaponData from that data. Each method that changes level, EXP, weapons or money writes
 * everything back through SavePlayerData, and the money methods raise events afterwards.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

// The player: role data (level, EXP, equipment, settings), gold and diamonds, the three carried
// weapons and the battle totals. A new player starts from the first initial_info row.
public class PlayerDataManager
{
    /// <summary>
    /// Length of both weapon arrays; the slot loops in initDefaultData and initWeapenData run
    /// exactly this many times.
    /// </summary>
    private const int WEAPON_SLOTS = 3;
    private const int EQUIP_PARTS = 5;
    private static PlayerDataManager m_instance;

    public P_RoleData P_playerData;
    /// <summary>
    /// Slot 0 is the weapon in hand: GetHeroDataByLevel builds the hero from its m_weaponID.
    /// </summary>
    public P_WeaponData[] P_weaponData;
    /// <summary>
    /// Starts as an empty array and only initDefaultData fills it; LoadPlayerData leaves it as it
    /// is.
    /// </summary>
    public P_ItemData[] P_itemData = new P_ItemData[0];
    public P_GameData P_gameData;
    // The hero's values and the carried weapons' values, rebuilt from the data above.
    public HeroData m_playerData;
    public HeroWeaponData[] m_weaponData = new HeroWeaponData[WEAPON_SLOTS];
    public bool m_IsGameOver;
    public E_GameState m_gameState;
    public int m_battlebuffID;
    public float m_battlebuffValue;
    public bool m_SaveIsAssistAaim;
    public bool IsAssistAim;
    public bool IsPopBuyUI;
    /// <summary>
    /// ObscuredInt converts to and from int implicitly, which the comparisons and additions below
    /// rely on.
    /// </summary>
    private ObscuredInt m_gold;
    private ObscuredInt m_diamonds;

    public static PlayerDataManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new PlayerDataManager();
        }
        return m_instance;
    }

    // The settings (touch sensitivity, music, effects) are kept with the role data.
    public P_RoleData P_playerinfo
    {
        get { return P_playerData; }
    }

    public ObscuredInt GoldMoney
    {
        get { return m_gold; }
    }

    public ObscuredInt Diamonds
    {
        get { return m_diamonds; }
    }

    // hero_all_ID is hero_ID * 1000 + level. The weapons get their guns in GunDataManager.Compatible.
    public void initDefaultData()
    {
        CSVReader info = initial_info.Instance();
        int heroAllID = info.getInt(0, "hero_all_ID");
        P_playerData = new P_RoleData();
        // Example: hero_all_ID 1001 gives role 1 at level 1.
        P_playerData.m_roleID = heroAllID / 1000;
        P_playerData.m_level = heroAllID % 1000;
        P_playerData.m_curExp = info.getInt(0, "hero_EXP");
        P_playerData.m_equipID = new ObscuredInt[EQUIP_PARTS];
        for (int i = 0; i < EQUIP_PARTS; i++)
        {
            P_playerData.m_equipID[i] = info.getInt(0, "equip_all_ID" + (i + 1));
        }
        P_playerData.m_TouchSen = info.getInt(0, "sensitivity");
        // A column value of 0 means off, so the Close flags become true.
        P_playerData.m_IsMusicClose = info.getInt(0, "music") == 0;
        P_playerData.m_IsEffectclose = info.getInt(0, "sound_effect") == 0;
        P_weaponData = new P_WeaponData[WEAPON_SLOTS];
        for (int i = 0; i < WEAPON_SLOTS; i++)
        {
            P_weaponData[i].m_weaponID = info.getInt(0, "wpn_all_ID" + (i + 1));
            P_weaponData[i].m_weaponStar = info.getInt(0, "wpn_star" + (i + 1));
        }
        P_itemData = new P_ItemData[3];
        for (int i = 0; i < P_itemData.Length; i++)
        {
            P_itemData[i].m_itemID = info.getInt(0, "item_ID" + (i + 1));
            P_itemData[i].m_itemNum = info.getInt(0, "item_nub" + (i + 1));
            // The starting item counts also go to ItemManager, not only into P_itemData.
            ItemManager.instance.SetItemNum(P_itemData[i].m_itemID, P_itemData[i].m_itemNum);
        }
        SaveManager.Instance.SaveAssistAim(info.getInt(0, "aim_assist") == 1);
        m_gold = info.getInt(0, "gold_nub");
        m_diamonds = info.getInt(0, "diamond_nub");
        P_gameData = new P_GameData();
        SavePlayerData();
    }

    public void LoadPlayerData()
    {
        P_playerData = SaveManager.Instance.LoadPlayerData();
        P_weaponData = SaveManager.Instance.LoadWeaponPackage();
        P_gameData = SaveManager.Instance.LoadGameData();
        // Both fall back to 0 when no key has been stored yet.
        m_gold = ObscuredPrefs.GetInt("Gold", 0);
        m_diamonds = ObscuredPrefs.GetInt("Diamonds", 0);
    }

    public void SavePlayerData()
    {
        SaveManager.Instance.SavePlayerData(P_playerData);
        SaveManager.Instance.SaveWeaponPackage(P_weaponData);
        SaveManager.Instance.SaveGameData(P_gameData);
        ObscuredPrefs.SetInt("Gold", m_gold);
        ObscuredPrefs.SetInt("Diamonds", m_diamonds);
        PlayerPrefs.Save();
    }

    // After loading: the assist-aim setting and the hero's and weapons' values.
    public void Init()
    {
        // Needs P_playerData and P_weaponData in place, so it runs after LoadPlayerData or
        // initDefaultData.
        m_SaveIsAssistAaim = SaveManager.Instance.GetAssistAim();
        initPlayerData();
        initWeapenData();
    }

    public void SetPlayerData(P_RoleData data)
    {
        P_playerData = data;
        initPlayerData();
    }

    public void initPlayerData()
    {
        // A fresh HeroData from role, level, slot-0 weapon and equipment, so the hero values
        // follow level and weapon changes once this is called.
        m_playerData = GetHeroDataByLevel(P_playerData.m_level);
    }

    public void initWeapenData()
    {
        for (int i = 0; i < WEAPON_SLOTS; i++)
        {
            m_weaponData[i] = new HeroWeaponData();
            // Each slot's values are loaded by its m_UniqueID; new objects replace the old ones on
            // every call.
            m_weaponData[i].LoadDataById(P_weaponData[i].m_UniqueID);
        }
    }

    public HeroData GetHeroDataByLevel(int level)
    {
        return new HeroData(P_playerData.m_roleID, level, P_weaponData[0].m_weaponID, P_playerData.m_equipID);
    }

    public int GetPlayerLevel()
    {
        return P_playerData.m_level;
    }

    // Levels up while the EXP reaches hero_MaxEXP of the level and a next level exists.
    public void AddExp(int exp)
    {
        P_playerData.m_curExp = P_playerData.m_curExp + exp;
        // next is the hero_up id of the current level. Example: role 1 at level 3 with 80 EXP
        // gains 50 and 1003 needs 100; 130 reaches 100 and 1004 exists, so the player becomes
        // level 4 with 30 EXP, and the loop goes on only if 30 reaches 1004's hero_MaxEXP.
        int next = P_playerData.m_roleID * 1000 + P_playerData.m_level;
        int maxExp = hero_up.Instance().getIntById(next.ToString(), "hero_MaxEXP");
        // A hero_MaxEXP of 0 or less stops the loop, and at the table's last level EXP keeps
        // adding up without a level-up.
        while (maxExp > 0 && P_playerData.m_curExp >= maxExp && hero_up.Instance().getIntById((next + 1).ToString(), "hero_LV") > 0)
        {
            P_playerData.m_curExp = P_playerData.m_curExp - maxExp;
            P_playerData.m_level = P_playerData.m_level + 1;
            next++;
            maxExp = hero_up.Instance().getIntById(next.ToString(), "hero_MaxEXP");
        }
        SavePlayerData();
    }

    // Puts a gun into a carried weapon slot.
    public void ChangeWeaponInPackage(int slot, int weaponID, int star)
    {
        // slot indexes P_weaponData directly, so it must be 0 to 2.
        P_weaponData[slot].m_weaponID = weaponID;
        P_weaponData[slot].m_weaponStar = star;
        initWeapenData();
        SavePlayerData();
    }

    public void BattleOver()
    {
        m_battlebuffID = 0;
        m_battlebuffValue = 0;
        initPlayerData();
        SavePlayerData();
    }

    public bool MoneyEnough(int gold)
    {
        return m_gold >= gold;
    }

    // Adds gold, or spends it when change is negative; a spend the gold doesn't cover is refused.
    public bool MoneyChange(int change)
    {
        // Example: with 30 gold a change of -50 gives -20, so false comes back and nothing is
        // saved or sent.
        if (m_gold + change < 0)
        {
            return false;
        }
        m_gold = m_gold + change;
        SavePlayerData();
        // Sent only after the save, so a listener reading GoldMoney sees the new amount.
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        return true;
    }

    public bool DiamondsChange(int change)
    {
        if (m_diamonds + change < 0)
        {
            return false;
        }
        m_diamonds = m_diamonds + change;
        SavePlayerData();
        vp_GlobalEvent.Send(EventName.PLAYERDATACHANGE);
        // Diamond changes also raise CHANGE_DIAMOND besides the general data event.
        vp_GlobalEvent.Send(EventName.CHANGE_DIAMOND);
        return true;
    }
}
