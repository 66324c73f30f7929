/*
 * Keeps the activities parsed from the act data, decides which are on, and tracks the tasks of the
 * open ones in PlayerPrefs. RequestAct fills the full list, and OpenAct filters it by status and
 * dates into the open list that every task method works on; OpenRebate swaps in one activity by
 * its mode. InitTaskState must run before RefreshTaskState so the state arrays hold the saved
 * values. StatisticsData adds progress and then calls RefreshTaskState, which moves states
 * forward, advances chapters and writes everything back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using static GameDefine;

// The activities of the act data: which are on, and the state and progress of their tasks, counted
// from the game's statistics and saved between runs. Daily tasks start again each day; the chapter
// activity (mode 1) opens its next chapter once both tasks of a chapter are claimed, playable from
// the next day.
public class UDActMgr
{
    // States of the single-task activities (modes 2, 3, 10): the numbers of UDActMission.TaskState
    // IsGoing, CanGet and Got.
    public enum EN_SERVERSTATEINFO
    {
        EN_UNOPEN = 1,
        EN_HAVEOPEN = 2,
        EN_OPENED = 3,
    }

    private const int CHAPTER_MODE = 1;
    /// <summary>
    /// The device-clock day (yyyyMMdd) on which InitTaskState last ran; it decides both the daily
    /// restart and CheckNetTimeByTask.
    /// </summary>
    private const string DAY_KEY = "UDActDay";
    private static UDActMgr m_instance = new UDActMgr();
    /// <summary>
    /// Every parsed activity, open or not; GetConfig reads this list.
    /// </summary>
    private List<UDAct> m_actList = new List<UDAct>();
    /// <summary>
    /// Only the activities that are on now, rebuilt by OpenAct.
    /// </summary>
    public List<UDAct> m_openActList = new List<UDAct>();

    public static UDActMgr Instance
    {
        get { return m_instance; }
    }

    public void RequestAct(JSONNode node)
    {
        // Only the full list is replaced; the open list keeps its old activities until OpenAct
        // runs.
        m_actList.Clear();
        for (int i = 0; i < node["data"].Count; i++)
        {
            m_actList.Add(ParseAct(node["data"][i]));
        }
    }

    private static UDAct ParseAct(JSONNode node)
    {
        UDAct act = new UDAct();
        act.m_mode = node["Mode"].AsInt;
        act.m_status = node["Status"].AsInt;
        act.m_name = node["Name"];
        act.m_title = node["Title"];
        act.m_tips = node["Tips"];
        act.m_description = node["Description"];
        act.m_pic = node["Pic"];
        act.m_beginTime = node["StartTime"];
        act.m_endTime = node["Deadline"];
        act.m_rewardNum = node["RewardNum"].AsInt;
        JSONNode tasks = node["Tasks"];
        act.m_mission = new UDActMission();
        // The three arrays share one index per task and are sized alike, which every task loop
        // relies on.
        act.m_mission.m_tasks = new ST_ACTTASK[tasks.Count];
        act.m_mission.m_tasksStates = new int[tasks.Count];
        act.m_mission.m_taskCount = new int[tasks.Count];
        for (int i = 0; i < tasks.Count; i++)
        {
            act.m_mission.m_tasks[i].m_Name = tasks[i]["Name"];
            act.m_mission.m_tasks[i].m_Desciption = tasks[i]["Description"];
            act.m_mission.m_tasks[i].m_cdtType = (EN_CDTYPE)tasks[i]["CdtType"].AsInt;
            act.m_mission.m_tasks[i].m_cdtCount = tasks[i]["CdtCount"].AsInt;
            act.m_mission.m_tasks[i].m_chapter = tasks[i]["Chapter"].AsInt;
            act.m_mission.m_tasks[i].m_chapterCount = tasks[i]["ChapterCount"].AsInt;
        }
        JSONNode rewards = node["Rewards"];
        for (int i = 0; i < rewards.Count; i++)
        {
            List<ObjectInfo> objects = new List<ObjectInfo>();
            JSONNode list = rewards[i]["Objects"];
            for (int j = 0; j < list.Count; j++)
            {
                ObjectInfo obj = new ObjectInfo();
                obj.objectType = (EN_ObjectType)list[j]["Type"].AsInt;
                obj.objectId = list[j]["Id"].AsInt;
                obj.objectNum = list[j]["Num"].AsInt;
                objects.Add(obj);
            }
            // Rewards are keyed by their Num, so two rewards with the same Num keep only the later
            // list.
            act.m_rewards[rewards[i]["Num"].AsInt] = objects;
        }
        return act;
    }

    private static bool IsOpen(UDAct act, DateTime time)
    {
        // Both ends are inclusive, and a date string that Convert.ToDateTime cannot parse throws
        // here.
        return act.m_status == 1 && time >= Convert.ToDateTime(act.m_beginTime) && time <= Convert.ToDateTime(act.m_endTime);
    }

    public void OpenAct()
    {
        // Uses the device clock, unlike OpenRebate, which is given the server's time.
        m_openActList = m_actList.FindAll(act => IsOpen(act, DateTime.Now));
    }

    // An activity the SDK reports (same fields as the act data), put in place of its mode's one
    // when it is on at the server's time.
    public void OpenRebate(JSONNode node, DateTime netTime)
    {
        UDAct act = ParseAct(node);
        if (!IsOpen(act, netTime))
        {
            return;
        }
        // Removing every activity of the mode first leaves exactly one of that mode in each list.
        m_actList.RemoveAll(a => a.m_mode == act.m_mode);
        m_openActList.RemoveAll(a => a.m_mode == act.m_mode);
        m_actList.Add(act);
        m_openActList.Add(act);
        // InitTaskState fills the new activity's zeroed state arrays from the saved values before
        // RefreshTaskState recomputes and saves them; the other open activities read back what the
        // last refresh saved for them.
        InitTaskState();
        RefreshTaskState();
    }

    public static UDAct GetActByMode(int mode)
    {
        // Looks only at the open activities and returns the first of the mode, or null.
        return m_instance.m_openActList.Find(act => act.m_mode == mode);
    }

    public ST_ACTTASK[] GetConfig(int mode)
    {
        UDAct act = m_actList.Find(a => a.m_mode == mode);
        // A missing mode gives an empty array, not null.
        return act == null ? new ST_ACTTASK[0] : act.m_mission.m_tasks;
    }

    // True when the activity has a reward to claim.
    public static bool CheckActTask(int mode, UDAct act)
    {
        return act != null && act.m_mode == mode && Array.IndexOf(act.m_mission.m_tasksStates, (int)UDActMission.TaskState.CanGet) >= 0;
    }

    // Daily progress can only be claimed on the day, by the server's clock, it was counted.
    public static bool CheckNetTimeByTask(EN_CDTYPE type, DateTime netTime)
    {
        // DAY_KEY is written from the device clock, so this passes only when both clocks agree on
        // the day; with no saved day, every daily task fails.
        return !IsDaily(type) || netTime.ToString("yyyyMMdd") == PlayerPrefs.GetString(DAY_KEY, string.Empty);
    }

    private static bool IsDaily(EN_CDTYPE type)
    {
        // Type 0 and the chapter condition are not daily; every other positive type is.
        return type > 0 && type != EN_CDTYPE.Act_Chapter;
    }

    private static string Key(UDAct act, string name)
    {
        // Keys depend only on the mode, e.g. mode 2 task 0 gives "UDAct2_State0", so a later
        // activity of the same mode reads the same saved values.
        return "UDAct" + act.m_mode + "_" + name;
    }

    // Loads the saved task states; a new day starts the daily tasks again.
    public void InitTaskState()
    {
        string today = DateTime.Now.ToString("yyyyMMdd");
        // Only the first call on a new day sees newDay; today is stored at the end, so later calls
        // that day load the saved values.
        bool newDay = PlayerPrefs.GetString(DAY_KEY, string.Empty) != today;
        foreach (UDAct act in m_openActList)
        {
            UDActMission mission = act.m_mission;
            for (int i = 0; i < mission.m_tasks.Length; i++)
            {
                bool restart = newDay && IsDaily(mission.m_tasks[i].m_cdtType);
                // A restarted daily task goes back to CanStart with no progress; RefreshTaskState
                // then sets it going.
                mission.m_tasksStates[i] = restart ? 0 : PlayerPrefs.GetInt(Key(act, "State" + i), 0);
                mission.m_taskCount[i] = restart ? 0 : PlayerPrefs.GetInt(Key(act, "Count" + i), 0);
            }
            mission.m_chapterIndex = PlayerPrefs.GetInt(Key(act, "Chapter"), 1);
            // A missing chapter time gives tick 0, whose date is never today; long.Parse throws if
            // the saved string is not a number.
            mission.m_chapterTime = new DateTime(long.Parse(PlayerPrefs.GetString(Key(act, "ChapterTime"), "0")));
        }
        PlayerPrefs.SetString(DAY_KEY, today);
    }

    // Moves the tasks on by their progress and saves them.
    public void RefreshTaskState()
    {
        foreach (UDAct act in m_openActList)
        {
            UDActMission mission = act.m_mission;
            // Chapter tasks come in pairs by position: chapter 1 is tasks 0 and 1, and chapter 3
            // gives (3-1)*2 = 4, so tasks 4 and 5.
            int first = (mission.m_chapterIndex - 1) * 2;
            if (act.m_mode == CHAPTER_MODE && first + 1 < mission.m_tasks.Length
                && mission.m_tasksStates[first] == (int)UDActMission.TaskState.Got && mission.m_tasksStates[first + 1] == (int)UDActMission.TaskState.Got)
            {
                // At most one chapter is passed per call, and the time is stamped so the new
                // chapter stays locked until the next day.
                mission.m_chapterIndex++;
                mission.m_chapterTime = DateTime.Now;
            }
            for (int i = 0; i < mission.m_tasks.Length; i++)
            {
                ST_ACTTASK task = mission.m_tasks[i];
                // A task is locked when its chapter is ahead, or when it is the current chapter
                // past the first and that chapter was reached today.
                bool locked = act.m_mode == CHAPTER_MODE && (task.m_chapter > mission.m_chapterIndex
                    || (task.m_chapter == mission.m_chapterIndex && task.m_chapter != 1 && mission.m_chapterTime.Date == DateTime.Now.Date));
                // CanGet and Got are never changed here. A task with cdtCount 5 becomes CanGet at
                // a count of 5, and stays IsGoing at a count of 4.
                if (mission.m_tasksStates[i] <= (int)UDActMission.TaskState.IsGoing)
                {
                    UDActMission.TaskState state = locked ? UDActMission.TaskState.CanStart
                        : mission.m_taskCount[i] >= task.m_cdtCount ? UDActMission.TaskState.CanGet : UDActMission.TaskState.IsGoing;
                    mission.m_tasksStates[i] = (int)state;
                }
                PlayerPrefs.SetInt(Key(act, "State" + i), mission.m_tasksStates[i]);
                PlayerPrefs.SetInt(Key(act, "Count" + i), mission.m_taskCount[i]);
            }
            PlayerPrefs.SetInt(Key(act, "Chapter"), mission.m_chapterIndex);
            PlayerPrefs.SetString(Key(act, "ChapterTime"), mission.m_chapterTime.Ticks.ToString());
        }
        // This flushes every pending PlayerPrefs write, including the DAY_KEY set by
        // InitTaskState.
        PlayerPrefs.Save();
    }

    // Counts the game's statistics into the running tasks of that condition.
    public void StatisticsData(EN_CDTYPE type, int num)
    {
        foreach (UDAct act in m_openActList)
        {
            for (int i = 0; i < act.m_mission.m_tasks.Length; i++)
            {
                // Only IsGoing tasks count, so CanStart tasks, such as locked chapter tasks, gain
                // nothing, and neither do finished ones.
                if (act.m_mission.m_tasks[i].m_cdtType == type && act.m_mission.m_tasksStates[i] == (int)UDActMission.TaskState.IsGoing)
                {
                    act.m_mission.m_taskCount[i] += num;
                }
            }
        }
        // Refreshing at once turns a task that reached its count into CanGet and saves the new
        // counts.
        RefreshTaskState();
    }
}
