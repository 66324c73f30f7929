// Stand-in for the vp_ targeted event system (vp_TargetEvent, vp_TargetEventOptions): callbacks
// registered on one target object (a game object, a transform, a component: the very object, not
// its relatives) under an event name, called by Send to that object. Each arity has its own names.
// Sending to a target with no receiver logs an error unless DontRequireReceiver is given.
using System;
using System.Collections.Generic;

/// <summary>
/// Each static class and set of type arguments has its own vp_TargetTable. It keys targets by
/// reference, so Equals overrides never merge two targets, and gives each target its own
/// vp_EventTable. A null target throws on Register and is ignored on Unregister. Get logs the
/// missing-receiver error for a null target, an unknown one or a name without callbacks, after
/// which Send does nothing. DontRequireReceiver is tested as a bit flag. All targets are dropped
/// when UnityEngine.Engine.Resetting is raised.
/// </summary>
public enum vp_TargetEventOptions
{
    Default = 0,
    DontRequireReceiver = 1
}

internal sealed class vp_TargetTable
{
    private readonly Dictionary<object, vp_EventTable> m_targets = new Dictionary<object, vp_EventTable>(ReferenceEqualityComparer.Instance);

    internal vp_TargetTable()
    {
        UnityEngine.Engine.Resetting += m_targets.Clear;
    }

    internal void Register(object target, string name, Delegate callback)
    {
        if (target == null)
        {
            throw new ArgumentNullException("target");
        }
        vp_EventTable table;
        if (!m_targets.TryGetValue(target, out table))
        {
            table = new vp_EventTable();
            m_targets[target] = table;
        }
        table.Register(name, callback);
    }

    internal void Unregister(object target, string name, Delegate callback)
    {
        vp_EventTable table;
        if (target != null && m_targets.TryGetValue(target, out table))
        {
            table.Unregister(name, callback);
        }
    }

    internal T[] Get<T>(object target, string name, vp_TargetEventOptions options) where T : class
    {
        vp_EventTable table;
        T[] callbacks = target != null && m_targets.TryGetValue(target, out table) ? table.Get<T>(name) : null;
        if (callbacks == null && (options & vp_TargetEventOptions.DontRequireReceiver) == 0)
        {
            UnityEngine.Debug.LogError("(vp_TargetEvent) target " + target + " has no receiver for the event '" + name + "'.");
        }
        return callbacks;
    }
}

public static class vp_TargetEvent
{
    private static readonly vp_TargetTable s_table = new vp_TargetTable();

    public static void Register(object target, string eventName, Action callback)
    {
        s_table.Register(target, eventName, callback);
    }

    public static void Unregister(object target, string eventName, Action callback)
    {
        s_table.Unregister(target, eventName, callback);
    }

    public static void Send(object target, string eventName, vp_TargetEventOptions options = vp_TargetEventOptions.Default)
    {
        Action[] callbacks = s_table.Get<Action>(target, eventName, options);
        if (callbacks != null)
        {
            foreach (Action c in callbacks)
            {
                c();
            }
        }
    }
}

public static class vp_TargetEvent<T>
{
    private static readonly vp_TargetTable s_table = new vp_TargetTable();

    public static void Register(object target, string eventName, Action<T> callback)
    {
        s_table.Register(target, eventName, callback);
    }

    public static void Unregister(object target, string eventName, Action<T> callback)
    {
        s_table.Unregister(target, eventName, callback);
    }

    public static void Send(object target, string eventName, T arg, vp_TargetEventOptions options = vp_TargetEventOptions.Default)
    {
        Action<T>[] callbacks = s_table.Get<Action<T>>(target, eventName, options);
        if (callbacks != null)
        {
            foreach (Action<T> c in callbacks)
            {
                c(arg);
            }
        }
    }
}

public static class vp_TargetEvent<T, U>
{
    private static readonly vp_TargetTable s_table = new vp_TargetTable();

    public static void Register(object target, string eventName, Action<T, U> callback)
    {
        s_table.Register(target, eventName, callback);
    }

    public static void Unregister(object target, string eventName, Action<T, U> callback)
    {
        s_table.Unregister(target, eventName, callback);
    }

    public static void Send(object target, string eventName, T arg1, U arg2, vp_TargetEventOptions options = vp_TargetEventOptions.Default)
    {
        Action<T, U>[] callbacks = s_table.Get<Action<T, U>>(target, eventName, options);
        if (callbacks != null)
        {
            foreach (Action<T, U> c in callbacks)
            {
                c(arg1, arg2);
            }
        }
    }
}

public static class vp_TargetEvent<T, U, V>
{
    private static readonly vp_TargetTable s_table = new vp_TargetTable();

    public static void Register(object target, string eventName, Action<T, U, V> callback)
    {
        s_table.Register(target, eventName, callback);
    }

    public static void Unregister(object target, string eventName, Action<T, U, V> callback)
    {
        s_table.Unregister(target, eventName, callback);
    }

    public static void Send(object target, string eventName, T arg1, U arg2, V arg3, vp_TargetEventOptions options = vp_TargetEventOptions.Default)
    {
        Action<T, U, V>[] callbacks = s_table.Get<Action<T, U, V>>(target, eventName, options);
        if (callbacks != null)
        {
            foreach (Action<T, U, V> c in callbacks)
            {
                c(arg1, arg2, arg3);
            }
        }
    }
}
