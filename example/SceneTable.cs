// The start's scene table: the scene name to the scripts its root object holds. Scene files
// are not in the repository; the engine stand-in answers the rest of a scene with placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class SceneTable
{
    public static readonly Dictionary<string, string[]> Scripts = new Dictionary<string, string[]>
    {
        { "TitleScene", new[] { "GameStart", "TitleMain", "EnterGame" } },
        { "loading", new[] { "Loading", "ShowProgressText", "ResoucesLoading" } },
        // No first-commit code loads the versus loading scene; it is named after its script.
        { "loading_pvp", new[] { "Loading_PVP", "ResoucesLoading" } },
        { "MenuScene", new[] { "MainSceneControl", "Background3DUI", "MainPlayerPanel", "FightCapitalManager" } },
        { "PlayScene_", new[] { "PlayerData", "PlayerRootController", "CameraRootController", "EnemyBornManager", "PlayerUACMgr", "AddBulletButtonPress", "ChangeWeapon", "BattleUIManager" } },
    };

    private static readonly Assembly s_game = Assembly.Load("Game");

    // Builds the scene's root object, adding its scripts by name; a script that is not in the
    // build is skipped with a line saying so.
    public static GameObject Build(string scene)
    {
        string[] scripts;
        if (!Scripts.TryGetValue(scene, out scripts))
        {
            string prefix = scene.StartsWith("PlayScene_") ? "PlayScene_" : scene;
            if (!Scripts.TryGetValue(prefix, out scripts))
            {
                scripts = new string[0];
            }
        }
        GameObject root = Engine.CreateSceneRoot(scene);
        foreach (string name in scripts)
        {
            Type type = s_game.GetType(name);
            if (type == null)
            {
                Console.WriteLine("(scene " + scene + ": script " + name + " is not in the build, skipped)");
                continue;
            }
            root.AddComponent(type);
        }
        return root;
    }
}
