using System;

// The tasks of one activity with each task's state and progress; chapter activities also keep the
// chapter reached and the day it was reached.
public class UDActMission
{
    public enum TaskState
    {
        CanStart = 0,
        IsGoing = 1,
        CanGet = 2,
        Got = 3,
    }

    public ST_ACTTASK[] m_tasks = new ST_ACTTASK[0];
    public int[] m_tasksStates = new int[0];
    public int[] m_taskCount = new int[0];
    public int m_chapterIndex;
    public DateTime m_chapterTime;
}
