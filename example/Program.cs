// The start: loads TitleScene, runs the frame loop and reads the player's input as typed lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Resets the engine, puts the address returned by GameServer.Server.Start into
    /// GAME_SERVER_URL, loads the title scene and runs one second of frames, then reads one command
    /// per line until a quit is requested or input ends. Each click or call runs a further 0.1
    /// seconds so its effects happen before the next line is read.
    /// </summary>
    public static int Main()
    {
        Engine.Reset();
        // The game's server is the stand-in on this machine, never the address in the code.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", GameServer.Server.Start());
        // Set before the first LoadLevel so that the title scene already gets its root object and
        // scripts through SceneTable.Build.
        Engine.SceneLoaded = scene => SceneTable.Build(scene);
        Application.LoadLevel("TitleScene");
        Engine.Run(1f);
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            // At most four words come out: the fourth keeps the rest of the line, so "call Shop
            // Buy 2 3" gives Shop, Buy and "2 3".
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            switch (words[0])
            {
                case "click":
                    // Everything after the five letters of click is the path, so a name with
                    // spaces, as in "click Canvas/Start Button", stays whole.
                    Click(line.Trim().Substring(5).Trim());
                    Engine.Run(0.1f);
                    break;
                case "call":
                    CallScript(words);
                    Engine.Run(0.1f);
                    break;
                case "wait":
                    // Invariant culture reads "0.5" as half a second whatever the machine's
                    // locale; with no number one second passes.
                    Engine.Run(words.Length > 1 ? float.Parse(words[1], CultureInfo.InvariantCulture) : 1f);
                    break;
                case "show":
                    Show();
                    break;
                case "quit":
                    Application.Quit();
                    break;
                default:
                    Console.WriteLine("? click PATH | call SCRIPT METHOD [ARG] | wait SECONDS | show | quit");
                    break;
            }
        }
        // Reached when input runs out before a quit command, so the application is still told to
        // quit once.
        if (!Engine.QuitRequested)
        {
            Application.Quit();
        }
        return 0;
    }

    // A click: the object's Button.onClick, else its pointer handlers.
    public static void Click(string path)
    {
        // Leading and trailing slashes are dropped, so "/Canvas/Start/" looks for "Canvas/Start".
        GameObject go = LiveObject(path.Trim('/'));
        if (go == null)
        {
            Console.WriteLine("(no active object at " + path + ")");
            return;
        }
        PointerEventData data = new PointerEventData(EventSystem.current);
        // GetComponents: a placeholder would answer GetComponent with a blank button.
        Button[] buttons = go.GetComponents<Button>();
        // Only the first Button is clicked, and the pointer handlers below then do not run at all.
        if (buttons.Length > 0)
        {
            buttons[0].OnPointerClick(data);
            return;
        }
        // Without a Button the press is played as down, up and click, in that order, with every
        // handler of each kind getting the same event data.
        foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>())
        {
            h.OnPointerDown(data);
        }
        foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>())
        {
            h.OnPointerUp(data);
        }
        foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>())
        {
            h.OnPointerClick(data);
        }
    }

    // The active object of that name or path among the live ones; GameObject.Find would make up
    // a placeholder for a path that nothing holds.
    private static GameObject LiveObject(string path)
    {
        // Each transform's full path is built by walking up its parents: Start under Panel under
        // Canvas gives "Canvas/Panel/Start". A bare name matches too, so when several objects
        // share it the first one found is returned.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string full = t.name;
            for (Transform p = t.parent; p != null; p = p.parent)
            {
                full = p.name + "/" + full;
            }
            if (t.name == path || full == path)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    // A button wired in the editor to a public method of a live script.
    private static void CallScript(string[] words)
    {
        if (words.Length < 3)
        {
            Console.WriteLine("? call SCRIPT METHOD [ARG]");
            return;
        }
        // The type is looked up by name in the Game assembly and one live instance of it is taken;
        // an unknown name never reaches FindObjectOfType.
        Type type = Assembly.Load("Game").GetType(words[1]);
        UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType(type);
        if (target == null)
        {
            Console.WriteLine("(no live script " + words[1] + ")");
            return;
        }
        foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public))
        {
            ParameterInfo[] ps = m.GetParameters();
            // A method matches by name and by count of parameters, one when a fourth word was
            // given and none otherwise; among overloads the first match wins.
            if (m.Name == words[2] && ps.Length == (words.Length > 3 ? 1 : 0))
            {
                // The word is converted to the parameter's type, so "call AddBulletButtonPress
                // SelectBullet false" passes the bool false.
                object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(words[3], ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try
                {
                    m.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    // An exception thrown inside the called method is logged with its own stack
                    // rather than ending the command loop.
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine("(" + words[1] + " has no public method " + words[2] + ")");
    }

    // The screen: each active object's path, with its text or sprite.
    private static void Show()
    {
        foreach (GameObject root in SceneRoots())
        {
            ShowTree(root.transform, root.name);
        }
    }

    private static IEnumerable<GameObject> SceneRoots()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                roots.Add(t.gameObject);
            }
        }
        return roots;
    }

    private static void ShowTree(Transform t, string path)
    {
        // An inactive object hides its whole subtree, since its children are never visited.
        if (!t.gameObject.activeInHierarchy)
        {
            return;
        }
        string extra = "";
        Text text = t.gameObject.GetComponents<Text>().Length > 0 ? t.gameObject.GetComponents<Text>()[0] : null;
        Image image = t.gameObject.GetComponents<Image>().Length > 0 ? t.gameObject.GetComponents<Image>()[0] : null;
        if (text != null)
        {
            extra = "  \"" + text.text + "\"";
        }
        else if (image != null && image.sprite != null)
        {
            extra = "  [" + image.sprite.name + "]";
        }
        Console.WriteLine(path + extra);
        foreach (Transform child in t)
        {
            ShowTree(child, path + "/" + child.name);
        }
    }
}
