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
        Engine.SceneLoaded = scene => SceneTable.Build(scene);
        return dir;
    }

    public static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Engine.Frame();
    }
}
