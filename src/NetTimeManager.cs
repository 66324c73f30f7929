/*
 * Keeps one shared instance, created on first access, whose public field holds a server time.
 */
using System;

// The last server time the game received.
public class NetTimeManager
{
    static NetTimeManager m_instance;
    public static NetTimeManager Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new NetTimeManager();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Holds DateTime.MinValue, the default, until something assigns it.
    /// </summary>
    public DateTime m_netTime;
}
