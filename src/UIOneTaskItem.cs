using UnityEngine.UI;

// A task row of the mode 12 activity panel: a task row that also shows the task's progress.
public class UIOneTaskItem : UIDayTaskItem
{
    public new void Refresh(UDAct act, int index)
    {
        base.Refresh(act, index);
        transform.Find("NumText").GetComponent<Text>().text = act.m_mission.m_taskCount[index] + "/" + act.m_mission.m_tasks[index].m_cdtCount;
    }
}
