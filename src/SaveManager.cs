/*
 * Keeps the player's progress and settings on the device under fixed string keys, each record
 * packed into one delimited string or number and parsed back by its matching load method. The
 * lazily created singleton loads the mode records, the day's online-reward state and the sign-in
 * date once in its constructor; every other value is read from prefs on each call. Day-based data
 * compares an eight-digit local date string with the stored one, so a change of calendar day
 * resets the daily counters and the online rewards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using static GameDefine;

/// <summary>
/// The player's saved state. Plain values live in PlayerPrefs, the obscured ones (player, guns,
/// role, drones, honor, golden plays, money paid) in ObscuredPrefs; every write is saved at once.
/// </summary>
public class SaveManager
{
    /// <summary>
    /// The online-reward state for a reward that has been taken; the OnlineStates getter skips any
    /// reward in this state and never recomputes it.
    /// </summary>
    private const int ONLINE_GETOVER = 3;

    private static SaveManager m_instance;

    /// <summary>
    /// Created on first access, so the constructor's loads run then; the static counters further
    /// down do not go through this.
    /// </summary>
    public static SaveManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new SaveManager();
            }
            return m_instance;
        }
    }

    // Mode id (EN_MODETYPE) to its level record.
    public Dictionary<int, ModeData> ModeGroup = new Dictionary<int, ModeData>();

    // Seconds of online time each online reward needs (online_time_reward table).
    public float[] m_onlineCondition;
    /// <summary>
    /// Per-reward state, parallel to m_onlineCondition, with the meanings listed at OnlineStates.
    /// </summary>
    private int[] m_onlineStates;
    /// <summary>
    /// Online seconds banked up to m_onlineStart; OnlineTime adds the real time elapsed since then.
    /// </summary>
    private float m_onlineTime;
    /// <summary>
    /// Time.realtimeSinceStartup at the moment m_onlineTime was last banked.
    /// </summary>
    private float m_onlineStart;
    /// <summary>
    /// Cached copy of the SignInDate key, in Today's format or empty.
    /// </summary>
    private string m_signInDate;

    /// <summary>
    /// Private, so the only instance is the one Instance creates.
    /// </summary>
    private SaveManager()
    {
        LoadModeData();
        LoadOnlineData();
        loadSignInDate();
    }

    private static void Set(string _key, int _value)
    {
        PlayerPrefs.SetInt(_key, _value);
        PlayerPrefs.Save();
    }

    private static void Set(string _key, string _value)
    {
        PlayerPrefs.SetString(_key, _value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Every obscured key in this class is read back through ObscuredPrefs with the same value type
    /// it was written with.
    /// </summary>
    private static void SetObscured(string _key, int _value)
    {
        ObscuredPrefs.SetInt(_key, _value);
        PlayerPrefs.Save();
    }

    private static void SetObscured(string _key, float _value)
    {
        ObscuredPrefs.SetFloat(_key, _value);
        PlayerPrefs.Save();
    }

    private static void SetObscured(string _key, string _value)
    {
        ObscuredPrefs.SetString(_key, _value);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The local calendar day as a year, month, day string; day checks only test this for equality,
    /// so any change of day, including the clock being set back, counts as a new day.
    /// </summary>
    private static string Today()
    {
        return DateTime.Now.ToString("yyyyMMdd");
    }

    // Player, guns and battle totals (PlayerDataManager, GunDataManager).

    public void SavePlayerData(P_RoleData _data)
    {
        // Eight comma fields in the order LoadPlayerData reads them: unique id, role, level,
        // experience, equipped ids joined with '|', touch sensitivity, then effects-off and
        // music-off as 1 or 0. Equipped ids 3 and 7 are stored as 3|7.
        SetObscured("PlayerData", string.Join(",", new string[] {
            _data.m_UniqueID.ToString(), _data.m_roleID.ToString(), _data.m_level.ToString(), _data.m_curExp.ToString(),
            string.Join("|", Array.ConvertAll(_data.m_equipID, e => e.ToString())), _data.m_TouchSen.ToString(), _data.m_IsEffectclose ? "1" : "0", _data.m_IsMusicClose ? "1" : "0" }));
    }

    // Null until the player data has been saved once.
    public P_RoleData LoadPlayerData()
    {
        string text = ObscuredPrefs.GetString("PlayerData", "");
        // An empty string means the key was never written, so null is returned instead of parsing.
        if (text == "")
        {
            return null;
        }
        string[] v = text.Split(',');
        P_RoleData data = new P_RoleData();
        data.m_UniqueID = int.Parse(v[0]);
        data.m_roleID = int.Parse(v[1]);
        data.m_level = int.Parse(v[2]);
        data.m_curExp = int.Parse(v[3]);
        // The '|' list turns back into the equipped ids; an empty list would split into one empty
        // piece, which int.Parse rejects, so a saved player needs at least one equipped id.
        data.m_equipID = Array.ConvertAll(v[4].Split('|'), e => (ObscuredInt)int.Parse(e));
        data.m_TouchSen = int.Parse(v[5]);
        // Any stored value other than "1" reads as false.
        data.m_IsEffectclose = v[6] == "1";
        data.m_IsMusicClose = v[7] == "1";
        return data;
    }

    // The three carried weapons.
    public void SaveWeaponPackage(P_WeaponData[] _data)
    {
        List<string> parts = new List<string>();
        foreach (P_WeaponData w in _data)
        {
            // One weapon as id,star,unique id, with weapons joined by ';', so two weapons are
            // stored as 101,2,7;205,1,8.
            parts.Add(w.m_weaponID + "," + w.m_weaponStar + "," + w.m_UniqueID);
        }
        SetObscured("WeaponPackage", string.Join(";", parts.ToArray()));
    }

    // Empty until the package has been saved once.
    public P_WeaponData[] LoadWeaponPackage()
    {
        string text = ObscuredPrefs.GetString("WeaponPackage", "");
        // The empty check comes first because splitting an empty string gives one empty piece that
        // would fail to parse; with it the result is an empty array.
        string[] parts = text == "" ? new string[0] : text.Split(';');
        P_WeaponData[] data = new P_WeaponData[parts.Length];
        for (int i = 0; i < parts.Length; i++)
        {
            string[] v = parts[i].Split(',');
            data[i].m_weaponID = int.Parse(v[0]);
            data[i].m_weaponStar = int.Parse(v[1]);
            data[i].m_UniqueID = int.Parse(v[2]);
        }
        return data;
    }

    public void SaveGameData(P_GameData _data)
    {
        // Stored as kills,headshots.
        SetObscured("GameData", _data.m_KillNum + "," + _data.m_HeadShootNum);
    }

    public P_GameData LoadGameData()
    {
        P_GameData data = new P_GameData();
        string text = ObscuredPrefs.GetString("GameData", "");
        // With nothing stored, the new P_GameData keeps its default values.
        if (text != "")
        {
            string[] v = text.Split(',');
            data.m_KillNum = int.Parse(v[0]);
            data.m_HeadShootNum = int.Parse(v[1]);
        }
        return data;
    }

    // Each gun is kept under its unique id, with the list of ids beside them.
    public List<GunData> LoadGunData()
    {
        List<GunData> list = new List<GunData>();
        foreach (string id in GunIds())
        {
            // Fields in the order SaveGunData writes them: weapon id, star, status, break, skill
            // unique id; the unique id itself comes from the list, not from the entry.
            string[] v = ObscuredPrefs.GetString("GunData" + id, "").Split(',');
            GunData data = new GunData();
            data.UniqueID = int.Parse(id);
            data.WeaponID = int.Parse(v[0]);
            data.WeaponStar = int.Parse(v[1]);
            data.Status = int.Parse(v[2]);
            data.WeaponBreak = int.Parse(v[3]);
            data.SkillUniqueID = int.Parse(v[4]);
            list.Add(data);
        }
        return list;
    }

    public void SaveGunData(GunData _data)
    {
        List<string> ids = GunIds();
        string id = _data.UniqueID.ToString();
        // An id joins GunList only once, so saving an existing gun again overwrites its entry
        // without duplicating it in the list.
        if (!ids.Contains(id))
        {
            ids.Add(id);
            SetObscured("GunList", string.Join(",", ids.ToArray()));
        }
        SetObscured("GunData" + id, string.Join(",", new string[] {
            _data.WeaponID.ToString(), _data.WeaponStar.ToString(), _data.Status.ToString(), _data.WeaponBreak.ToString(), _data.SkillUniqueID.ToString() }));
    }

    public void DelGunData(GunData _data)
    {
        List<string> ids = GunIds();
        // Only the list is rewritten; since LoadGunData walks the list, the gun drops out of loads
        // while its GunData entry stays in prefs.
        ids.Remove(_data.UniqueID.ToString());
        SetObscured("GunList", string.Join(",", ids.ToArray()));
    }

    private List<string> GunIds()
    {
        string text = ObscuredPrefs.GetString("GunList", "");
        // Same empty-string guard as the weapon package: an empty list rather than one empty id.
        return text == "" ? new List<string>() : new List<string>(text.Split(','));
    }

    // The last unique id handed to a gun.
    public int LoadGunDataIndex()
    {
        return ObscuredPrefs.GetInt("GunDataIndex", 0);
    }

    public void SaveGunDataIndex(int _index)
    {
        SetObscured("GunDataIndex", _index);
    }

    public int GetDefaultWpnidx()
    {
        return PlayerPrefs.GetInt("DefaultWpnIdx", 0);
    }

    public bool GetAssistAim()
    {
        // Assist aim defaults to on, as a missing key reads as 1.
        return PlayerPrefs.GetInt("AssistAim", 1) == 1;
    }

    public void SaveAssistAim(bool _value)
    {
        Set("AssistAim", _value ? 1 : 0);
    }

    public float GetHonor()
    {
        return ObscuredPrefs.GetFloat("Honor", 0);
    }

    public void SaveHonor(float _honor)
    {
        SetObscured("Honor", _honor);
    }

    // Roles and drones.

    public int LoadRole()
    {
        // Defaults to the male role, which HaveRole counts as owned without a stored flag.
        return ObscuredPrefs.GetInt("Role", (int)CHARACTER.C_Male);
    }

    public void SaveRole(int _role)
    {
        SetObscured("Role", _role);
    }

    // The male role comes with the game; the others are bought.
    public bool HaveRole(int _role)
    {
        return _role == (int)CHARACTER.C_Male || ObscuredPrefs.GetInt("HaveRole" + _role, 0) == 1;
    }

    public void SaveRoleData(int _role)
    {
        // Stores the owned flag that HaveRole checks; it does not make the role current.
        SetObscured("HaveRole" + _role, 1);
    }

    // The equipped drone, 0 for none.
    public int CurDrone()
    {
        return PlayerPrefs.GetInt("CurDrone", 0);
    }

    public void SaveCurDrone(int _id)
    {
        Set("CurDrone", _id);
    }

    // The drone's level, 0 while it is not owned.
    public int LoadDroneData(int _id)
    {
        return ObscuredPrefs.GetInt("DroneLevel" + _id, 0);
    }

    public void SaveDroneData(int _id, int _level)
    {
        SetObscured("DroneLevel" + _id, _level);
    }

    public bool HaveDrone(int _id)
    {
        return LoadDroneData(_id) > 0;
    }

    // A new drone starts at level 1; the first one owned is equipped.
    public void IntializeDrone(int _id)
    {
        // An owned drone keeps its level; only a new one is set to 1.
        if (!HaveDrone(_id))
        {
            SaveDroneData(_id, 1);
        }
        // Equips only when nothing is equipped: with CurDrone 0, initializing drone 4 equips it,
        // and initializing drone 6 afterwards leaves 4 equipped.
        if (CurDrone() == 0)
        {
            SaveCurDrone(_id);
        }
    }

    // Modes and levels.

    public void LoadModeData()
    {
        // Cleared first so a reload drops the records held in memory before rebuilding them from
        // prefs.
        ModeGroup.Clear();
        // One record per EN_MODETYPE value: a mode never saved keeps the fresh ModeData built from
        // its id, while a saved one parses the string SaveModeData wrote from ToString.
        foreach (int id in Enum.GetValues(typeof(EN_MODETYPE)))
        {
            ModeData data = new ModeData(id);
            string text = PlayerPrefs.GetString("ModeData" + id, "");
            if (text != "")
            {
                data.Parse(text);
            }
            ModeGroup[id] = data;
        }
    }

    public void SaveModeData(int _modeID)
    {
        // Throws for an id missing from ModeGroup, which holds only EN_MODETYPE values.
        Set("ModeData" + _modeID, ModeGroup[_modeID].ToString());
    }

    // Saves from before 1.1.0 may hold passed levels whose next level was never opened.
    public void ModeDataCompatible()
    {
        foreach (ModeData data in ModeGroup.Values)
        {
            // Walks levels from the last down. Index i - 1 holds level i, so PassLevel receives
            // the 1-based level number with that level's stars. The count is read once, so
            // statuses added during the walk are not visited.
            for (int i = data.m_status.Count; i > 0; i--)
            {
                if (data.m_status[i - 1] == 2)
                {
                    data.PassLevel(i, data.m_stars[i - 1]);
                }
            }
            // Every mode is written back, changed or not.
            SaveModeData(data.m_modeID);
        }
    }

    // Adventure level states, index 0 for level 1: 0 locked, 1 open, 2 passed.
    public int[] loadLevelStatus()
    {
        // ToArray returns a copy, so changing the returned array leaves the record untouched.
        return ModeGroup[(int)EN_MODETYPE.E_Adventure].m_status.ToArray();
    }

    public int GetMaxLevel()
    {
        return ModeGroup[(int)EN_MODETYPE.E_Adventure].GetUnlockLevel();
    }

    // 0 not yet earned, 1 claimable, 2 claimed.
    public int GetChapterDimandFlag(int _chapter)
    {
        return PlayerPrefs.GetInt("ChapterDimandFlag" + _chapter, 0);
    }

    public void SetChapterDimandFlag(int _chapter, int _flag)
    {
        Set("ChapterDimandFlag" + _chapter, _flag);
    }

    public int GetMaxScrollLevelScore(string _key)
    {
        // The key is prefixed with MaxScore; RankManager reads its endless best with the key
        // maxInfinite.
        return PlayerPrefs.GetInt("MaxScore" + _key, 0);
    }

    // Keeps the endless score when it beats the saved one, or always when forced.
    public void SaveMaxScrollLevelScore(string _key, bool _force)
    {
        // The score comes from GlobalLevelData's current endless score, not from a parameter.
        // Without _force, a score only equal to the saved one is not written.
        int score = GlobalLevelData.Instance.GetEndLessScore();
        if (_force || score > GetMaxScrollLevelScore(_key))
        {
            Set("MaxScore" + _key, score);
        }
    }

    public void SavePlayCounts(string _key)
    {
        // Counts one more play under the given key, starting from 0.
        Set("PlayCounts" + _key, PlayerPrefs.GetInt("PlayCounts" + _key, 0) + 1);
    }

    /// <summary>
    /// The five golden modes that InitGoldenTimes seeds.
    /// </summary>
    private static readonly EN_MODETYPE[] GOLDEN_MODES = { EN_MODETYPE.E_Golden1, EN_MODETYPE.E_Golden2, EN_MODETYPE.E_Golden3, EN_MODETYPE.E_Golden4, EN_MODETYPE.E_Golden5 };

    // Every golden mode starts with one free play.
    public void InitGoldenTimes()
    {
        foreach (EN_MODETYPE type in GOLDEN_MODES)
        {
            // Writes back what LoadGoldenTimes reads, so a stored count is kept and a mode with
            // none gets the default 1 stored.
            SetObscured("GoldenTimes" + (int)type, LoadGoldenTimes(type));
        }
    }

    public int LoadGoldenTimes(EN_MODETYPE _type)
    {
        return ObscuredPrefs.GetInt("GoldenTimes" + (int)_type, 1);
    }

    // Adds to the plays left: +1 for a new day or a buy, -1 for a play.
    public void SaveGoldenTimes(EN_MODETYPE _type, int _add)
    {
        // The sum is stored as given. For example, with 1 play left, a new day's +1 gives 2, and a
        // play's -1 then gives 1.
        SetObscured("GoldenTimes" + (int)_type, LoadGoldenTimes(_type) + _add);
    }

    // Starts at 1, one more than the plays bought.
    public int LoadGoldenTimesBuyCount(EN_MODETYPE _type)
    {
        return PlayerPrefs.GetInt("GoldenBuyCount" + (int)_type, 1);
    }

    public void SaveGoldenTimesBuyCount(EN_MODETYPE _type, int _count)
    {
        Set("GoldenBuyCount" + (int)_type, _count);
    }

    // DateTime.MinValue before the first entry.
    public DateTime LoadGoldenTimesEnterTime(EN_MODETYPE _type)
    {
        DateTime time;
        // Any string TryParse cannot read, not only a missing one, also leaves time at its
        // default; parsing uses the current culture.
        DateTime.TryParse(PlayerPrefs.GetString("GoldenEnterTime" + (int)_type, ""), out time);
        return time;
    }

    public void SaveGoldenTimesEnterTime(EN_MODETYPE _type, string _time)
    {
        Set("GoldenEnterTime" + (int)_type, _time);
    }

    // Daily counters and statistics.

    // On a new day the daily counters start again at zero.
    public void checkTodayDayOfYear()
    {
        // Resets only when the stored date differs from today's; a first run with no date stored
        // also resets.
        if (PlayerPrefs.GetString("TodayDate", "") != Today())
        {
            foreach (DailyDataType type in Enum.GetValues(typeof(DailyDataType)))
            {
                // These writes are not flushed one by one. The Set of TodayDate after them saves
                // them together, so the new date is never stored without the resets. Keys use the
                // enum name after Daily.
                PlayerPrefs.SetInt("Daily" + type, 0);
            }
            PlayerPrefs.SetInt("TodayFailNum", 0);
            Set("TodayDate", Today());
        }
    }

    public void addDailyDataByType(DailyDataType _type, int _num)
    {
        // Adds to the stored count for the type; on a new day checkTodayDayOfYear has to run
        // first, or the add lands on the previous day's count.
        Set("Daily" + _type, loadDailyDataByType(_type) + _num);
    }

    public int loadDailyDataByType(DailyDataType _type)
    {
        return PlayerPrefs.GetInt("Daily" + _type, 0);
    }

    public void SaveTodayFaileNum(int _num)
    {
        Set("TodayFailNum", PlayerPrefs.GetInt("TodayFailNum", 0) + _num);
    }

    public void addEquipUpNum(int _num)
    {
        Set("EquipUpNum", PlayerPrefs.GetInt("EquipUpNum", 0) + _num);
    }

    public void addWeaponUpNum(int _num)
    {
        Set("WeaponUpNum", PlayerPrefs.GetInt("WeaponUpNum", 0) + _num);
    }

    /// <summary>
    /// These counters are static and work without Instance, so they never trigger the constructor's
    /// loads.
    /// </summary>
    public static void saveFailNum()
    {
        Set("FailNum", loadFailNum() + 1);
    }

    public static int loadFailNum()
    {
        return PlayerPrefs.GetInt("FailNum", 0);
    }

    public static void saveSuccessNum()
    {
        Set("SuccessNum", PlayerPrefs.GetInt("SuccessNum", 0) + 1);
    }

    // Keeps the longest combo.
    public static void saveCommboNum(int _num)
    {
        // Stores the larger of this combo and the stored best; with a best of 12 and a combo of 9,
        // 12 is kept.
        Set("CommboNum", Math.Max(_num, PlayerPrefs.GetInt("CommboNum", 0)));
    }

    // Online rewards.

    // The online time and rewards start again every day.
    public void LoadOnlineData()
    {
        CSVReader csv = online_time_reward.Instance();
        // Both arrays get one slot per row of the online reward table.
        m_onlineCondition = new float[csv.num()];
        m_onlineStates = new int[csv.num()];
        // Stored states and time are used only if they were saved today; otherwise every reward
        // starts at state 0 and the time at zero.
        bool today = PlayerPrefs.GetString("OnlineDate", "") == Today();
        string[] states = today ? PlayerPrefs.GetString("OnlineStates", "").Split(',') : new string[0];
        for (int i = 0; i < m_onlineStates.Length; i++)
        {
            m_onlineCondition[i] = csv.getFloat(i, "online_time_seconds");
            // A slot with no stored value, such as a new table row, becomes 0.
            m_onlineStates[i] = i < states.Length && states[i] != "" ? int.Parse(states[i]) : 0;
        }
        m_onlineTime = today ? PlayerPrefs.GetFloat("OnlineTime", 0) : 0;
        // Online time counts real time from this load.
        m_onlineStart = Time.realtimeSinceStartup;
        // Saving at once stamps today's date, so a later load on the same day keeps these values.
        SaveOnline();
    }

    // Seconds online today.
    public float OnlineTime
    {
        // Banked seconds plus the real time since the last bank; SaveOnline banks without changing
        // this sum.
        get { return m_onlineTime + Time.realtimeSinceStartup - m_onlineStart; }
    }

    // Per reward: 0 waiting, 1 counting down, 2 ready, 3 taken. The first reward not yet reached
    // counts down.
    public int[] OnlineStates
    {
        get
        {
            bool counting = false;
            for (int i = 0; i < m_onlineStates.Length; i++)
            {
                if (m_onlineStates[i] == ONLINE_GETOVER)
                {
                    continue;
                }
                // A reward whose time has been reached is ready (2), the first one not reached
                // counts down (1), and any after it wait (0). With thresholds 60, 300 and 900, the
                // first taken, and 120 seconds online, the states become 3, 1, 0; at 400 seconds
                // they become 3, 2, 1.
                int state = OnlineTime >= m_onlineCondition[i] ? 2 : counting ? 0 : 1;
                counting |= state == 1;
                // The getter writes: any changed state is stored at once.
                if (m_onlineStates[i] != state)
                {
                    m_onlineStates[i] = state;
                    SaveOnline();
                }
            }
            return m_onlineStates;
        }
    }

    public void SetOnlineStates(int _index, int _state)
    {
        // Setting ONLINE_GETOVER here removes the reward from the getter's updates; an index
        // outside the table throws.
        m_onlineStates[_index] = _state;
        SaveOnline();
    }

    private void SaveOnline()
    {
        // Banks the elapsed time before moving m_onlineStart; in the other order the time since
        // the last bank would be lost.
        m_onlineTime = OnlineTime;
        m_onlineStart = Time.realtimeSinceStartup;
        // The date and time writes are flushed by the Set of the states that follows.
        PlayerPrefs.SetString("OnlineDate", Today());
        PlayerPrefs.SetFloat("OnlineTime", m_onlineTime);
        Set("OnlineStates", string.Join(",", Array.ConvertAll(m_onlineStates, s => s.ToString())));
    }

    // Sign-in and attendance.

    public void loadSignInDate()
    {
        // Read once into m_signInDate; the sign-in methods below keep the cache and the key in
        // step.
        m_signInDate = PlayerPrefs.GetString("SignInDate", "");
    }

    // Marks today's sign-in.
    public void SaveAttMonthDay()
    {
        m_signInDate = Today();
        Set("SignInDate", m_signInDate);
    }

    public bool IsAttToday()
    {
        // Compares the cached date, so a write to SignInDate made outside these methods is not
        // seen until loadSignInDate runs again.
        return m_signInDate == Today();
    }

    public void ClearSignInDate()
    {
        m_signInDate = "";
        // An empty date never equals Today, so IsAttToday turns false.
        Set("SignInDate", m_signInDate);
    }

    // Days signed in this month; AttendanceMonth also writes this key.
    public int GetAttendanceMonthDay()
    {
        return PlayerPrefs.GetInt("attendanceMonthDays", 0);
    }

    public void AttendanceMonthDayClear()
    {
        Set("attendanceMonthDays", 0);
    }

    public int GetLastDays()
    {
        return PlayerPrefs.GetInt("LastDays", 0);
    }

    public void SetLastDays(int _day)
    {
        Set("LastDays", _day);
    }

    public int GetLastMonth()
    {
        return PlayerPrefs.GetInt("LastMonth", 0);
    }

    public void SetLastMonth(int _month)
    {
        Set("LastMonth", _month);
    }

    public int GetLastYear()
    {
        return PlayerPrefs.GetInt("LastYear", 0);
    }

    public void SetLastYear(int _year)
    {
        Set("LastYear", _year);
    }

    // type 1 the diamond draw's luck, 2 the gold draw's.
    public void ResetLuckValue(int _type)
    {
        Set("LuckValue" + _type, 0);
    }

    // Versions, flags and account.

    public int LoadFirstGame()
    {
        return PlayerPrefs.GetInt("FirstGame", 0);
    }

    public void SaveFirstGame(int _value)
    {
        Set("FirstGame", _value);
    }

    public string LoadOldVersion()
    {
        return PlayerPrefs.GetString("OldVersion", "");
    }

    public void SaveOldVersion(string _version)
    {
        Set("OldVersion", _version);
    }

    public string loadGameVersion()
    {
        return PlayerPrefs.GetString("GameVersion", "");
    }

    public void saveGameVersion(string _version)
    {
        Set("GameVersion", _version);
    }

    public int GetNotice()
    {
        return PlayerPrefs.GetInt("Notice", 0);
    }

    public void SaveNotice(int _value)
    {
        Set("Notice", _value);
    }

    public void SaveDefenseLog(int _value)
    {
        Set("DefenseLog", _value);
    }

    public int loadGuide(int _id)
    {
        return PlayerPrefs.GetInt("Guide" + _id, 0);
    }

    // Set under "UID" when the server hands one out; 0 before.
    public int GetUID()
    {
        return PlayerPrefs.GetInt("UID", 0);
    }

    public string GetPlayerNetName()
    {
        return PlayerPrefs.GetString("PlayerNetName", "");
    }

    public int GetTurnActID()
    {
        return PlayerPrefs.GetInt("TurnActID", 0);
    }

    public void SaveTurnActID(int _id)
    {
        Set("TurnActID", _id);
    }

    public int GetCollectDropID()
    {
        return PlayerPrefs.GetInt("CollectDropID", 1);
    }

    public string GetQQtTime()
    {
        return PlayerPrefs.GetString("QQTime", "");
    }

    public void SaveQQTime(string _time)
    {
        Set("QQTime", _time);
    }

    public bool IsQQExchanged()
    {
        return PlayerPrefs.GetInt("QQExchanged", 0) == 1;
    }

    public string GetFacebookTime()
    {
        return PlayerPrefs.GetString("FacebookTime", "");
    }

    public void SaveFacebookTime(string _time)
    {
        Set("FacebookTime", _time);
    }

    public string GetCatDogPhone()
    {
        return PlayerPrefs.GetString("CatDogPhone", "");
    }

    public int GetCatDogScore()
    {
        return PlayerPrefs.GetInt("CatDogScore", 0);
    }

    public void SaveCatDogScore(int _score)
    {
        Set("CatDogScore", _score);
    }

    public bool IsHaveCdKeyInDB(string _key)
    {
        // Each used code has its own flag key, CdKey followed by the code, set to 1 by
        // SaveCdKeyInDB.
        return PlayerPrefs.GetInt("CdKey" + _key, 0) == 1;
    }

    public void SaveCdKeyInDB(string _key)
    {
        Set("CdKey" + _key, 1);
    }

    // Payments.

    // The first-purchase reward has been taken.
    public bool GetIsFirst()
    {
        return PlayerPrefs.GetInt("FirstPayAward", 0) == 1;
    }

    public void SaveFirst()
    {
        Set("FirstPayAward", 1);
    }

    public void SavePayTime()
    {
        // Stored in DateTime's default string format for the current culture.
        Set("PayTime", DateTime.Now.ToString());
    }

    // Money paid in all, and for honor shop packs.
    public float LoadCostMoney()
    {
        return ObscuredPrefs.GetFloat("CostMoney", 0);
    }

    public float LoadHonorCostMoney()
    {
        return ObscuredPrefs.GetFloat("HonorCostMoney", 0);
    }

    public void AddCostMoney(float _money, bool _honor)
    {
        // An honor purchase is added to both totals; with totals of 10 and 4, an honor payment of
        // 6 makes them 16 and 10.
        if (_honor)
        {
            SetObscured("HonorCostMoney", LoadHonorCostMoney() + _money);
        }
        SetObscured("CostMoney", LoadCostMoney() + _money);
    }

    // A paid pack the server has not yet confirmed; null when there is none.
    public pvp.RMBSynPackgeReq GetUnUploadOrder()
    {
        // Holds at most one order, stored as package ID,current buy count; a second save replaces
        // the first.
        string text = PlayerPrefs.GetString("UnUploadOrder", "");
        if (text == "")
        {
            return null;
        }
        string[] v = text.Split(',');
        pvp.RMBSynPackgeReq req = new pvp.RMBSynPackgeReq();
        req.packge_info = new pvp.PackgeInfo();
        req.packge_info.packge_ID = uint.Parse(v[0]);
        // The package count is always 1, as only the ID and buy count are stored.
        req.packge_info.packge_num = 1;
        req.packge_info.cur_buy_num = uint.Parse(v[1]);
        return req;
    }

    public void SaveUnUploadOrder(uint _packgeID, uint _curBuyNum)
    {
        Set("UnUploadOrder", _packgeID + "," + _curBuyNum);
    }

    public void DeleteLocalOrder()
    {
        // The empty string makes GetUnUploadOrder return null.
        Set("UnUploadOrder", "");
    }
}
