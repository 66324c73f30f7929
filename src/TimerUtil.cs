using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs an action once after a delay in game time. The pending actions are checked every frame
/// by a hidden runner object that survives scene loads.
/// </summary>
public class TimerUtil : MonoBehaviour
{
    private class Timer
    {
        public float m_time;
        public Delegate m_action;
        public object m_arg;
    }

    private static TimerUtil m_runner;
    // Kept by the runner, so the pending actions go with it when the engine is reset.
    private List<Timer> m_timers = new List<Timer>();

    public static void In(float _delay, Action _action)
    {
        Add(_delay, _action, null);
    }

    public static void In(float _delay, Action<object> _action, object _arg)
    {
        Add(_delay, _action, _arg);
    }

    // Cancels the pending actions whose method has this name, or all of them when none is given.
    public static void CancelAll(string _methodName = null)
    {
        if (m_runner != null)
        {
            m_runner.m_timers.RemoveAll(t => _methodName == null || t.m_action.Method.Name == _methodName);
        }
    }

    private static void Add(float _delay, Delegate _action, object _arg)
    {
        if (m_runner == null)
        {
            GameObject go = new GameObject("TimerUtil");
            DontDestroyOnLoad(go);
            m_runner = go.AddComponent<TimerUtil>();
        }
        m_runner.m_timers.Add(new Timer { m_time = Time.time + _delay, m_action = _action, m_arg = _arg });
    }

    void Update()
    {
        // Due actions are taken out first, so an action may add or cancel timers.
        List<Timer> due = m_timers.FindAll(t => t.m_time <= Time.time);
        m_timers.RemoveAll(due.Contains);
        foreach (Timer t in due)
        {
            // An action whose script was destroyed meanwhile is dropped, as the scene is gone.
            UnityEngine.Object target = t.m_action.Target as UnityEngine.Object;
            if (!ReferenceEquals(target, null) && target == null)
            {
                continue;
            }
            if (t.m_action is Action)
            {
                ((Action)t.m_action)();
            }
            else
            {
                ((Action<object>)t.m_action)(t.m_arg);
            }
        }
    }
}
