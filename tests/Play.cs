// Test helpers: a fresh engine with its own PlayerPrefs folder, and the start's scene table.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // Starts afresh with an empty PlayerPrefs folder of the test's own; scenes build as the
    // start builds them.
    public static string Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Engine.Reset(dir);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
        Engine.SceneLoaded = scene => SceneTable.Build(scene);
        return dir;
    }

    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    // Runs frames until the condition holds, giving the server stand-in real time to answer.
    public static bool Until(Func<bool> condition, float seconds = 5f)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition())
        {
            if (DateTime.Now > end)
            {
                return false;
            }
            Engine.Frame();
            System.Threading.Thread.Sleep(2);
        }
        return true;
    }
}
