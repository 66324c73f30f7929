/*
 * Holds one level's play statistics in static fields. Gameplay code raises them through the add
 * and set methods, and mission checks read them back through the getters. Kill and headshot calls
 * also write to the saved game data, the daily data and UDActMgr as they happen. ResetData clears
 * the counters between levels. SaveLevelData and LoadLevelData store and restore a subset of the
 * counters per level as one comma-separated PlayerPrefs string.
 */
using UnityEngine;

public class GameStatistics
{
    static bool m_killAllEnemy = false;
    static int m_killEnemyCount = 0;
    static int m_maxCommboCount = 0;
    static int m_hitHeadCount = 0;
    static int m_grenadeHitHeadCount = 0;
    static int m_snipeHitHeadCount = 0;
    static int m_addHPHitHeadCount = 0;
    static int m_rpgHitHeadCount = 0;
    static int m_MACHI_HitHeadCount = 0;
    static int m_crateCount = 0;
    static int m_hpPercent = 0;
    static int m_costTime = 0;
    static int m_grenadeCount = 0;
    static int m_hpItemCount = 0;
    static int m_rpgCount = 0;
    public static int PlayerRebornCount = 0;
    /// <summary>
    /// Indexed by weapon type minus one. addKillEnemyCount only ever clears these flags; setting
    /// one to true must come from a caller of setOnlyUseWeapon.
    /// </summary>
    static bool[] m_only_weapon = new bool[3] { false, false, false };
    static int m_catDogScore = 0 ;//猫狗大战计分

    //猫狗大战计分
    public static void addCatDogScore(int _score)
    {
        m_catDogScore += _score;
    }
    public static int GetCatDogScore()
    {
        return m_catDogScore;
    }

    public static void addKillEnemyCount(int enemyCount)
    {
		// The test uses the count from before this call. With a count of 10, adding 1 does not
		// fire. Every later call fires GUIDE_START with 15, because the count is now above 10.
		if(m_killEnemyCount > 10)
		{
			vp_GlobalEvent<int>.Send("GUIDE_START",15);
		}
        m_killEnemyCount += enemyCount;
        // Adds to the lifetime kill total in the saved game data and saves it, separately from the
        // per-level count above.
        PlayerDataManager.GetInstance().P_gameData.m_KillNum += enemyCount;
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_killNum,enemyCount);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.KillEnemy, enemyCount);
        PlayerData playerData = vp_GlobalEventReturn<PlayerData>.Send(EventName.GETPLAYERDATA); ;
        // On each kill, the flag of every weapon type except the one in use is cleared. A type's
        // flag therefore survives only if every kill since it was set used that type: a pistol
        // kill followed by a rifle kill clears the pistol flag.
        for ( int i =(int) PlayerData.PlayerWeaponType.Pistol; i <= (int)PlayerData.PlayerWeaponType.MachineGun; i++ )
        {
            if ((int)playerData.WeaponData.wpn_type != i)
            {
                setOnlyUseWeapon(i, false);
            }
        }
    }

    public static int GetKillEnemyCount()
    {
        return m_killEnemyCount;
    }

    public static void setOnlyUseWeapon(int type,bool isOnly)
    {
        // type must be 1 to 3; any other value indexes outside the three-element array and throws.
        m_only_weapon[type-1] = isOnly;
    }

    public static bool[] getIsOnlyWeapon()
    {
        // Returns the live array, so a caller that writes to it changes the stored flags.
        return m_only_weapon;
    }

    public static void SetKillAllEnemy()
    {
        m_killAllEnemy = true;
    }

    public static bool GetKillAllEnemy()
    {
        return m_killAllEnemy;
    }

    public static void setMaxCommboCount(int commboCount)
    {
        // Only a higher combo replaces the stored best, and only then is it saved, so reporting 5
        // after a best of 8 changes nothing.
        if (commboCount > m_maxCommboCount)
        {
            m_maxCommboCount = commboCount;
            SaveManager.saveCommboNum(m_maxCommboCount);
        }
    }

    public static int GettMaxCommboCount()
    {
        return m_maxCommboCount;
    }

    public static void addCrateCount(int crateCount)
    {
        m_crateCount += crateCount;
    }

    public static int GetCrateCount()
    {
        return m_crateCount;
    }

    public static void addHitHeadCount(int hitEnemyCount,int enemyType)
    {
        // Every headshot adds to the total. At most one per-type counter also rises: CURE, SNIPE,
        // GRENADE, RPG or MACHI. Any other enemy type counts only toward the total.
        m_hitHeadCount += hitEnemyCount;
        if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.CURE)
        {
            m_addHPHitHeadCount += hitEnemyCount;
        }
        else if(enemyType == (int)EnemyModel.E_ENEMY_TYPE.SNIPE)
        {
            m_snipeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.GRENADE)
        {
            m_grenadeHitHeadCount += hitEnemyCount;
        }
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.RPG)
        {
            m_rpgHitHeadCount += hitEnemyCount;
        } 
        else if (enemyType == (int)EnemyModel.E_ENEMY_TYPE.MACHI)
        {
            m_MACHI_HitHeadCount += hitEnemyCount;
        }
	    PlayerDataManager.GetInstance().P_gameData.m_HeadShootNum += hitEnemyCount;
        SaveManager.Instance.SaveGameData(PlayerDataManager.GetInstance().P_gameData);
        SaveManager.Instance.addDailyDataByType(GameDefine.DailyDataType.e_headShoot, hitEnemyCount);
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.HeadShoot, hitEnemyCount);
    }

    public static int GetHitHeadCount()
    {
        // Without a mission type, the result is the total headshot count.
        return GetHitHeadCount((int)MissionManager.EN_GlobalMissionType.HitEnemyHead);
    }

    /// <summary>
    /// Maps a mission type to its counter. HealHitEnemyHead reads the counter fed by CURE enemies,
    /// and any unlisted mission type gives 0.
    /// </summary>
    public static int GetHitHeadCount(int missionType)
    {
        if (missionType == (int)MissionManager.EN_GlobalMissionType.HitEnemyHead)
        {
            return m_hitHeadCount;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.GrenadeHitEnemyHead)
        {
            return m_grenadeHitHeadCount;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.SnipeHitEnemyHead)
        {
            return m_snipeHitHeadCount;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.HealHitEnemyHead)
        {
            return m_addHPHitHeadCount;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.RPGHitEnemyHead)
        {
            return m_rpgHitHeadCount;
        }
        else if (missionType == (int)MissionManager.EN_GlobalMissionType.MACHIGUNHitEnemyHead)
        {
            return m_MACHI_HitHeadCount;
        }
        else
        {
            return 0;
        }
    }

    public static void setHpPercent(int hpPercent)
    {
        // Stored as given, with no clamping to a 0 to 100 range.
        m_hpPercent = hpPercent;
    }

    public static int GetHpPercent()
    {
        return m_hpPercent;
    }

    public static void setCostTime(int time)
    {
        m_costTime = time;
    }

    public static int GetCostTime()
    {
        return m_costTime;
    }

    public static void addGreanadeCount(int grenadeCount)
    {
        m_grenadeCount += grenadeCount;
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.Grenade, grenadeCount);
    }

    public static int GetGreanadeCount()
    {
        return m_grenadeCount;
    }

    public static void addHpItemCount(int hpItemCount)
    {
        m_hpItemCount += hpItemCount;
        UDActMgr.Instance.StatisticsData(EN_CDTYPE.CureBag, hpItemCount);
    }

    public static int GetHpItemCount()
    {
        return m_hpItemCount;
    }

    public static void addRPGCount(int rpgCount)
    {
        m_rpgCount += rpgCount;
    }

    public static int GetRPGCount()
    {
        return m_rpgCount;
    }

    /// <summary>
    /// The only-weapon flags are not cleared here, so they carry over into the next level unless
    /// set elsewhere.
    /// </summary>
    public static void ResetData()
    {
        m_killAllEnemy = false;
        m_killEnemyCount = 0;
        m_maxCommboCount = 0;
        m_hitHeadCount = 0;
        m_grenadeHitHeadCount = 0;
        m_snipeHitHeadCount = 0;
        m_addHPHitHeadCount = 0;
        m_rpgHitHeadCount = 0;
        m_MACHI_HitHeadCount = 0;
        m_crateCount = 0;
        m_hpPercent = 0;
        m_costTime = 0;
        m_grenadeCount = 0;
        m_hpItemCount = 0;
        m_rpgCount = 0;
        PlayerRebornCount = 0;
        m_catDogScore = 0;
    }

    public static bool LoadLevelData(int _levelNum)
    {
        // The key is the prefix plus the level number, so level 7 uses "GameStatistics7".
        // GetString returns an empty string for a missing key, which makes the method return false
        // and leaves all counters unchanged.
        string levelString = PlayerPrefs.GetString("GameStatistics" + _levelNum.ToString());
        if (!string.IsNullOrEmpty(levelString))
        {
            System.Collections.Generic.List<int> countList = new System.Collections.Generic.List<int>();
            // Each run of digits becomes one value, so the text between values does not matter,
            // but a minus sign is not captured.
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(levelString, @"\d+");
            foreach (System.Text.RegularExpressions.Match ma in mc)
            {
                countList.Add(int.Parse(ma.Value));
            }
            // The 13 positions follow the order written by SaveLevelData, and fewer than 13
            // numbers throws. The heal, RPG and machine-gun headshot counters and the cat-dog
            // score are not part of the record, so they keep whatever values they held.
            m_killAllEnemy = (countList[0] == 1);
            m_killEnemyCount = countList[1];
            m_maxCommboCount = countList[2];
            m_hitHeadCount = countList[3];
            m_grenadeHitHeadCount = countList[4];
            m_snipeHitHeadCount = countList[5];
            m_crateCount = countList[6];
            m_hpPercent = countList[7];
            m_costTime = countList[8];
            m_grenadeCount = countList[9];
            m_hpItemCount = countList[10];
            m_rpgCount = countList[11];
            PlayerRebornCount = countList[12];
            return true;
        }
        else
            return false;

    }

    public static void SaveLevelData(int _levelNum)
    {
        // The flag is written as 1 or 0 so it parses as a number on load. A record reads like
        // "1,25,8,...", with 13 values in a fixed order.
        int killAllEnemy = m_killAllEnemy ? 1 : 0;
        PlayerPrefs.SetString("GameStatistics" + _levelNum.ToString(), killAllEnemy.ToString() + "," +
                                                                       m_killEnemyCount.ToString() + "," + m_maxCommboCount.ToString() + "," +
                                                                       m_hitHeadCount.ToString() + "," + m_grenadeHitHeadCount.ToString() + "," +
                                                                       m_snipeHitHeadCount.ToString() + "," + m_crateCount.ToString() + "," +
                                                                       m_hpPercent.ToString() + "," + m_costTime.ToString() + "," +
                                                                       m_grenadeCount.ToString() + "," + m_hpItemCount.ToString() + ","+
                                                                       m_rpgCount.ToString() + "," + PlayerRebornCount.ToString());
    }

}
