using System.Collections;
using UnityEngine;

/// <summary>
/// The level being played and the scenes around it, and the level and enemy tables of the
/// current mode: adventure reads level and level_all, endless endless_level and
/// endless_level_all, golden mode N golden_level_all_N and golden_level_N, versus level and
/// fort_enemy. The scene, enemy set and name of a mode other than adventure come from its row
/// in golden_mode, fort_mode or the mode table.
/// </summary>
public class GlobalLevelData
{
    // The map pages of the adventure chapters.
    public enum MapType
    {
        PlainGrassLand,
        SuspiciousLand,
        GhostLand,
        ForbiddenLand,
        FireLand,
        ColdLand,
        ForestLand,
        AncientLand,
    }

    private static GlobalLevelData m_instance;

    public static GlobalLevelData Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new GlobalLevelData();
            }
            return m_instance;
        }
    }

    public int levelNum = 1;
    public string m_curScene = "TitleScene";
    public string m_nextScene = "MenuScene";
    public bool m_isfinishLevel;
    private EN_MODETYPE m_modeType = EN_MODETYPE.E_Adventure;
    // Waves cleared in an endless, golden or versus battle.
    private int m_scrollLevelCount;

    public int nextLevelNum
    {
        get { return levelNum + 1; }
    }

    public EN_MODETYPE CurModeType
    {
        get { return m_modeType; }
    }

    public void Init()
    {
        m_curScene = "TitleScene";
        m_nextScene = "MenuScene";
        m_isfinishLevel = false;
    }

    // The id of adventure level n in the level table: the row whose level column is n.
    public static string GetAdventrureLevelId(int _levelNum)
    {
        CSVReader csv = level.Instance();
        for (int i = 0; i < csv.num(); i++)
        {
            if (csv.get(i, "level") == _levelNum.ToString())
            {
                return csv.get(i, "id");
            }
        }
        return _levelNum.ToString();
    }

    // Chooses the mode and the play scene that the loading scene goes to next.
    public void SetModeType(EN_MODETYPE _type)
    {
        m_modeType = _type;
        m_nextScene = _type == EN_MODETYPE.E_Adventure
            ? level.Instance().getById(GetAdventrureLevelId(levelNum), "playscene")
            : GetModeCsv().getById(((int)_type).ToString(), "scence");
    }

    public bool IsGolden()
    {
        return m_modeType == EN_MODETYPE.E_Golden1 || m_modeType == EN_MODETYPE.E_Golden2 || m_modeType == EN_MODETYPE.E_Golden3
            || m_modeType == EN_MODETYPE.E_Golden4 || m_modeType == EN_MODETYPE.E_Golden5;
    }

    private CSVReader GetModeCsv()
    {
        if (IsGolden())
        {
            return golden_mode.Instance();
        }
        return m_modeType == EN_MODETYPE.E_PvpAsyn ? fort_mode.Instance() : mode.Instance();
    }

    public int GetScrollLevelCount()
    {
        return m_scrollLevelCount;
    }

    public void SetScrollLevelCount(int _count)
    {
        m_scrollLevelCount = _count;
    }

    // Level rows of the mode: borders, cover HP, cannons, player points.
    public CSVReader GetLevelConfigData()
    {
        switch (m_modeType)
        {
            case EN_MODETYPE.E_Infinite:
                return endless_level.Instance();
            case EN_MODETYPE.E_Golden1:
                return golden_level_all_1.Instance();
            case EN_MODETYPE.E_Golden2:
                return golden_level_all_2.Instance();
            case EN_MODETYPE.E_Golden3:
                return golden_level_all_3.Instance();
            case EN_MODETYPE.E_Golden4:
                return golden_level_all_4.Instance();
            case EN_MODETYPE.E_Golden5:
                return golden_level_all_5.Instance();
        }
        return level.Instance();
    }

    // Wave rows of the mode: level, wave, enemy_ID, spawn points; in adventure only the rows of
    // the level being played (level_all holds every level's).
    public CSVReader GetLevelDataData()
    {
        switch (m_modeType)
        {
            case EN_MODETYPE.E_Infinite:
                return endless_level_all.Instance();
            case EN_MODETYPE.E_Golden1:
                return golden_level_1.Instance();
            case EN_MODETYPE.E_Golden2:
                return golden_level_2.Instance();
            case EN_MODETYPE.E_Golden3:
                return golden_level_3.Instance();
            case EN_MODETYPE.E_Golden4:
                return golden_level_4.Instance();
            case EN_MODETYPE.E_Golden5:
                return golden_level_5.Instance();
            case EN_MODETYPE.E_PvpAsyn:
                return fort_enemy.Instance();
        }
        string id = GetAdventrureLevelId(levelNum);
        CSVReader rows = new CSVReader();
        rows.DataList.AddRange(level_all.Instance().DataList.FindAll(r => r.ContainsKey("level_ID") && r["level_ID"] == id));
        return rows;
    }

    // The enemy set the battle needs (ResoucesLoading: 1 normal, 2 zombie, 3 town): adventure
    // uses the normal set, the other modes their level_enemy column.
    public int GetLoadIdx()
    {
        int idx = m_modeType == EN_MODETYPE.E_Adventure ? -1 : GetModeCsv().getIntById(((int)m_modeType).ToString(), "level_enemy");
        return idx > 0 ? idx : 1;
    }

    // The enemy prefabs of that set.
    public CSVReader GetEnemyCsv()
    {
        return ConfigManager.GetCsvData("PREFEB_ENEMY" + GetLoadIdx() + "_CONFIG");
    }

    // The name the reports give the level being played.
    public string GetCurrentSelectLevelName()
    {
        if (m_modeType == EN_MODETYPE.E_Adventure)
        {
            return level.Instance().getById(GetAdventrureLevelId(levelNum), "name");
        }
        return GetModeCsv().getById(((int)m_modeType).ToString(), "mode");
    }

    public int GetEndLessScore()
    {
        return (int)EndlessCalculation.Instance.TotalScore;
    }

    // Gold picked up in the battle.
    public int GetEndlessCoin()
    {
        return DropItemDataManger.Instance.GetDropRealItemNumByType(99999);
    }

    // Table caches the battle needs, loaded ahead while the loading screen shows.
    public IEnumerator InitAiCsv()
    {
        enemyAI.Instance();
        yield return null;
    }

    public IEnumerator InitPlayerPerform()
    {
        hero.Instance();
        wpnConfig.Instance();
        yield return null;
    }

    public IEnumerator InitEnemyPerform()
    {
        enemy.Instance();
        yield return null;
    }

    public IEnumerator InitPartnerPerform()
    {
        uac.Instance();
        yield return null;
    }

    // The endless, golden and versus battles record the last wave reached in their mode's data.
    public void InfiniteLevelEnd()
    {
        ScrollLevelEnd();
    }

    public void GoldenLevelEnd()
    {
        ScrollLevelEnd();
    }

    public void PvpAsynEnd()
    {
        ScrollLevelEnd();
    }

    private void ScrollLevelEnd()
    {
        SaveManager.Instance.ModeGroup[(int)m_modeType].PassLevel(m_scrollLevelCount + 1, 0);
        SaveManager.Instance.SaveModeData((int)m_modeType);
        m_isfinishLevel = false;
    }
}
