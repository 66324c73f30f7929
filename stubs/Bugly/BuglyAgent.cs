// Stand-in for the Bugly crash-report agent (BuglyAgent, LogSeverity): nothing is sent anywhere;
// what the game gives the agent is written to the log, and once the exception handler is enabled
// an exception nobody caught (or that a script threw and the engine logged) is written there too.
using System;
using UnityEngine;

public enum LogSeverity
{
    Log
}

public static class BuglyAgent
{
    private static bool s_handlerEnabled;
    private static bool s_hooked;

    public static void ConfigDebugMode(bool enable)
    {
        Debug.Log("[Bugly] debug mode: " + enable);
    }

    public static void ConfigDefault(string channel, string version, string user, long delay)
    {
        Debug.Log("[Bugly] channel: " + channel + ", version: " + version + ", user: " + user + ", delay: " + delay);
    }

    public static void InitWithAppId(string appId)
    {
        Debug.Log("[Bugly] init with app id: " + appId);
    }

    public static void EnableExceptionHandler()
    {
        if (s_handlerEnabled)
        {
            return;
        }
        s_handlerEnabled = true;
        if (!s_hooked)
        {
            s_hooked = true;
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => Debug.LogError("[Bugly] uncaught exception: " + e.ExceptionObject);
            Engine.ScriptException += e =>
            {
                if (s_handlerEnabled)
                {
                    Debug.LogError("[Bugly] uncaught exception: " + e);
                }
            };
            Engine.Resetting += () => s_handlerEnabled = false;
        }
        Debug.Log("[Bugly] exception handler enabled");
    }

    public static void PrintLog(LogSeverity level, string format, params object[] args)
    {
        string text = args == null || args.Length == 0 ? format : string.Format(format, args);
        Debug.Log("[Bugly] " + level + ": " + text);
    }
}
