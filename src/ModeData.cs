using System.Collections.Generic;

/// <summary>
/// The saved record of one game mode (SaveManager.ModeGroup): each level's state (0 locked,
/// 1 open, 2 passed) and stars. Adventure has 40 levels in chapters of five; the other modes
/// count their waves.
/// </summary>
public class ModeData
{
    public const int ADVENTURE_LEVELS = 40;
    public const int CHAPTER_LEVELS = 5;

    public int m_modeID;
    public List<int> m_status = new List<int>();
    public List<int> m_stars = new List<int>();

    public ModeData(int _modeID)
    {
        m_modeID = _modeID;
        int count = _modeID == (int)EN_MODETYPE.E_Adventure ? ADVENTURE_LEVELS : 1;
        for (int i = 0; i < count; i++)
        {
            m_status.Add(i == 0 ? 1 : 0);
            m_stars.Add(0);
        }
    }

    // -1 while the mode is still locked: the other modes open with adventure levels (endless at
    // 20, versus at 25, golden at the golden_mode table's lock_level).
    public int LockState
    {
        get
        {
            int level = 0;
            if (m_modeID == (int)EN_MODETYPE.E_Infinite)
            {
                level = 20;
            }
            else if (m_modeID == (int)EN_MODETYPE.E_PvpAsyn)
            {
                level = 25;
            }
            else if (m_modeID != (int)EN_MODETYPE.E_Adventure)
            {
                level = golden_mode.Instance().getIntById(m_modeID.ToString(), "lock_level");
            }
            return level <= 1 || SaveManager.Instance.ModeGroup[(int)EN_MODETYPE.E_Adventure].GetlevelIsUnlock(level) ? 0 : -1;
        }
    }

    // The highest open level, counted from 1.
    public int GetUnlockLevel()
    {
        return m_status.FindLastIndex(s => s > 0) + 1;
    }

    public bool GetlevelIsUnlock(int _level)
    {
        return _level <= GetUnlockLevel();
    }

    // Stars of the chapter's five levels, 15 at most.
    public int GetPassLevelStart(int _chapter)
    {
        int stars = 0;
        for (int i = (_chapter - 1) * CHAPTER_LEVELS; i < _chapter * CHAPTER_LEVELS && i < m_stars.Count; i++)
        {
            stars += m_stars[i];
        }
        return stars;
    }

    // Marks the level passed with its best stars and opens the next one.
    public void PassLevel(int _level, int _stars)
    {
        Grow(_level);
        m_status[_level - 1] = 2;
        m_stars[_level - 1] = System.Math.Max(m_stars[_level - 1], _stars);
        if (m_modeID != (int)EN_MODETYPE.E_Adventure || _level < ADVENTURE_LEVELS)
        {
            Grow(_level + 1);
            m_status[_level] = System.Math.Max(m_status[_level], 1);
        }
    }

    private void Grow(int _count)
    {
        while (m_status.Count < _count)
        {
            m_status.Add(0);
            m_stars.Add(0);
        }
    }

    // "state,stars;state,stars;..." as SaveManager keeps it.
    public override string ToString()
    {
        List<string> parts = new List<string>();
        for (int i = 0; i < m_status.Count; i++)
        {
            parts.Add(m_status[i] + "," + m_stars[i]);
        }
        return string.Join(";", parts.ToArray());
    }

    public void Parse(string _text)
    {
        string[] parts = _text.Split(';');
        for (int i = 0; i < parts.Length; i++)
        {
            string[] pair = parts[i].Split(',');
            Grow(i + 1);
            m_status[i] = int.Parse(pair[0]);
            m_stars[i] = int.Parse(pair[1]);
        }
    }
}
