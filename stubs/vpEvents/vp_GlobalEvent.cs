// Stand-in for the vp_ global event system (vp_GlobalEvent, vp_GlobalEventReturn and their
// callbacks): callbacks registered under an event name and called by Send, in the order they were
// registered. Each arity has its own names. Sending an event nobody registered does nothing (the
// library's default; the game never asks for a listener to be required) and a return event then
// answers the default value.
using System;
using System.Collections.Generic;

/// <summary>
/// Each static class, and each set of type arguments of a generic one, owns its own vp_EventTable,
/// so a callback is reached only by Send of the same class and type arguments. The table keeps a
/// list per name and throws ArgumentNullException on an empty name, or on a null callback at
/// registration. Unregister removes one matching delegate and drops a name whose list empties. Send
/// calls a copy of the list, so registrations made during a send count only from the next one.
/// Every table is cleared when UnityEngine.Engine.Resetting is raised.
/// </summary>
public delegate void vp_GlobalCallback();
public delegate void vp_GlobalCallback<T>(T arg1);
public delegate void vp_GlobalCallback<T, U>(T arg1, U arg2);
public delegate void vp_GlobalCallback<T, U, V>(T arg1, U arg2, V arg3);
public delegate R vp_GlobalCallbackReturn<R>();

internal sealed class vp_EventTable
{
    private readonly Dictionary<string, List<Delegate>> m_callbacks = new Dictionary<string, List<Delegate>>();

    internal vp_EventTable()
    {
        UnityEngine.Engine.Resetting += m_callbacks.Clear;
    }

    internal void Register(string name, Delegate callback)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException("name");
        }
        if (callback == null)
        {
            throw new ArgumentNullException("callback");
        }
        List<Delegate> list;
        if (!m_callbacks.TryGetValue(name, out list))
        {
            list = new List<Delegate>();
            m_callbacks[name] = list;
        }
        list.Add(callback);
    }

    internal void Unregister(string name, Delegate callback)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException("name");
        }
        List<Delegate> list;
        if (callback != null && m_callbacks.TryGetValue(name, out list))
        {
            list.Remove(callback);
            if (list.Count == 0)
            {
                m_callbacks.Remove(name);
            }
        }
    }

    // The callbacks as they are when the event is sent; null when there are none.
    internal T[] Get<T>(string name) where T : class
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentNullException("name");
        }
        List<Delegate> list;
        if (!m_callbacks.TryGetValue(name, out list) || list.Count == 0)
        {
            return null;
        }
        return list.ConvertAll(d => (T)(object)d).ToArray();
    }
}

public static class vp_GlobalEvent
{
    private static readonly vp_EventTable s_table = new vp_EventTable();

    public static void Register(string name, vp_GlobalCallback callback)
    {
        s_table.Register(name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback callback)
    {
        s_table.Unregister(name, callback);
    }

    public static void Send(string name)
    {
        vp_GlobalCallback[] callbacks = s_table.Get<vp_GlobalCallback>(name);
        if (callbacks != null)
        {
            foreach (vp_GlobalCallback c in callbacks)
            {
                c();
            }
        }
    }
}

public static class vp_GlobalEvent<T>
{
    private static readonly vp_EventTable s_table = new vp_EventTable();

    public static void Register(string name, vp_GlobalCallback<T> callback)
    {
        s_table.Register(name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T> callback)
    {
        s_table.Unregister(name, callback);
    }

    public static void Send(string name, T arg1)
    {
        vp_GlobalCallback<T>[] callbacks = s_table.Get<vp_GlobalCallback<T>>(name);
        if (callbacks != null)
        {
            foreach (vp_GlobalCallback<T> c in callbacks)
            {
                c(arg1);
            }
        }
    }
}

public static class vp_GlobalEvent<T, U>
{
    private static readonly vp_EventTable s_table = new vp_EventTable();

    public static void Register(string name, vp_GlobalCallback<T, U> callback)
    {
        s_table.Register(name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T, U> callback)
    {
        s_table.Unregister(name, callback);
    }

    public static void Send(string name, T arg1, U arg2)
    {
        vp_GlobalCallback<T, U>[] callbacks = s_table.Get<vp_GlobalCallback<T, U>>(name);
        if (callbacks != null)
        {
            foreach (vp_GlobalCallback<T, U> c in callbacks)
            {
                c(arg1, arg2);
            }
        }
    }
}

public static class vp_GlobalEvent<T, U, V>
{
    private static readonly vp_EventTable s_table = new vp_EventTable();

    public static void Register(string name, vp_GlobalCallback<T, U, V> callback)
    {
        s_table.Register(name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallback<T, U, V> callback)
    {
        s_table.Unregister(name, callback);
    }

    public static void Send(string name, T arg1, U arg2, V arg3)
    {
        vp_GlobalCallback<T, U, V>[] callbacks = s_table.Get<vp_GlobalCallback<T, U, V>>(name);
        if (callbacks != null)
        {
            foreach (vp_GlobalCallback<T, U, V> c in callbacks)
            {
                c(arg1, arg2, arg3);
            }
        }
    }
}

// With several callbacks registered, the last one's answer is returned.
public static class vp_GlobalEventReturn<R>
{
    private static readonly vp_EventTable s_table = new vp_EventTable();

    public static void Register(string name, vp_GlobalCallbackReturn<R> callback)
    {
        s_table.Register(name, callback);
    }

    public static void Unregister(string name, vp_GlobalCallbackReturn<R> callback)
    {
        s_table.Unregister(name, callback);
    }

    public static R Send(string name)
    {
        R result = default(R);
        vp_GlobalCallbackReturn<R>[] callbacks = s_table.Get<vp_GlobalCallbackReturn<R>>(name);
        if (callbacks != null)
        {
            foreach (vp_GlobalCallbackReturn<R> c in callbacks)
            {
                result = c();
            }
        }
        return result;
    }
}
