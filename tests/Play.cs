// Test helpers: a fresh engine with its own PlayerPrefs folder, and the start's scene table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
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
        ResetGameStatics();
        GameServer.Server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
        Engine.SceneLoaded = scene => SceneTable.Build(scene);
        return dir;
    }

    // The program started again on the same saved data.
    public static void Restart(string dir)
    {
        Engine.Reset(dir);
        ResetGameStatics();
    }

    // A new process: every static of the game's classes back to its first value.
    private static void ResetGameStatics()
    {
        List<Type> types = new List<Type>();
        foreach (Type t in typeof(SaveManager).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition || t.Name.Contains("<"))
            {
                continue;
            }
            types.Add(t);
            Type b = t.BaseType;
            if (b != null && b.IsConstructedGenericType && b.Assembly == t.Assembly && !types.Contains(b))
            {
                types.Add(b);
            }
        }
        // Each class is first set up once by the runtime, while the others still hold their values.
        foreach (Type t in types)
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
        }
        foreach (Type t in types)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!f.IsLiteral && !f.IsInitOnly)
                {
                    f.SetValue(null, null);
                }
            }
        }
        // An initializer that reads another class's statics may need that class first.
        List<Type> pending = types.FindAll(t => t.TypeInitializer != null);
        for (int pass = 0; pass < 5 && pending.Count > 0; pass++)
        {
            pending = pending.FindAll(t =>
            {
                try
                {
                    RunInitializer(t);
                    return false;
                }
                catch (Exception)
                {
                    return true;
                }
            });
        }
    }

    // The runtime runs a type initializer once; a call in IL runs it again.
    private static void RunInitializer(Type t)
    {
        DynamicMethod m = new DynamicMethod("init", null, Type.EmptyTypes, t.Module, true);
        ILGenerator il = m.GetILGenerator();
        il.Emit(OpCodes.Call, t.TypeInitializer);
        il.Emit(OpCodes.Ret);
        ((Action)m.CreateDelegate(typeof(Action)))();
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
