// Stand-in for the Unity engine (not engine code, and not engine API): the frame loop, the
// script messages, scene loads and placeholders, with the small entry the host (the start,
// the tests) drives it through.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        // Host hook: called after a scene load with the scene's name; the host builds its roots.
        public static Action<string> SceneLoaded;

        // Exceptions thrown by scripts: logged as the engine does, and kept for the host.
        public static readonly List<Exception> Errors = new List<Exception>();

        // Raised once a frame after the scripts' Update and coroutines (tweens use it).
        internal static event Action OnFrame;

        // Raised by Reset once the objects are gone: stand-ins drop what they hold.
        internal static event Action Resetting;

        // Raised for each exception a script threw, after the engine logged it (crash reporters
        // hook the engine's log for these).
        internal static event Action<Exception> ScriptException;

        private static readonly List<GameObject> s_roots = new List<GameObject>();
        private static readonly HashSet<GameObject> s_sceneRoots = new HashSet<GameObject>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_toDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly List<AsyncOperation> s_asyncLoads = new List<AsyncOperation>();
        private static readonly ConcurrentQueue<Action> s_posted = new ConcurrentQueue<Action>();
        private static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
        private static string s_pendingScene;
        private static AsyncOperation s_pendingOp;
        private static int s_fillDepth;
        private static bool s_inFixedUpdate;

        public static bool QuitRequested { get; internal set; }

        internal static bool BuildingScene { get; private set; }

        internal static bool InFixedUpdate
        {
            get { return s_inFixedUpdate; }
        }

        public sealed class Invocation
        {
            internal readonly string m_method;
            internal float m_time;
            internal readonly float m_repeat;

            internal Invocation(string method, float time, float repeat)
            {
                m_method = method;
                m_time = time;
                m_repeat = repeat;
            }
        }

        // Starts afresh: every object gone, time at zero, PlayerPrefs read again from dataPath.
        public static void Reset(string persistentDataPath = null)
        {
            foreach (GameObject go in s_roots.ToArray())
            {
                DestroyNow(go);
            }
            s_roots.Clear();
            s_sceneRoots.Clear();
            s_coroutines.Clear();
            s_toDestroy.Clear();
            s_asyncLoads.Clear();
            Action ignored;
            while (s_posted.TryDequeue(out ignored))
            {
            }
            if (Resetting != null)
            {
                Resetting();
            }
            Errors.Clear();
            s_pendingScene = null;
            s_pendingOp = null;
            QuitRequested = false;
            Time.ResetClock();
            Resources.ClearCache();
            Application.SetLoadedLevel("");
            if (persistentDataPath != null)
            {
                Application.SetPersistentDataPath(persistentDataPath);
            }
            PlayerPrefs.Reload();
        }

        // Builds a root object of the scene the host is making: a placeholder whose scripts find
        // their scene fields filled.
        public static GameObject CreateSceneRoot(string name)
        {
            GameObject go = new GameObject(name, true, false);
            s_sceneRoots.Add(go);
            return go;
        }

        // Runs on the frame loop at the start of the next frame (safe from any thread).
        public static void Post(Action action)
        {
            s_posted.Enqueue(action);
        }

        public static void Run(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !QuitRequested; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Action posted;
            while (s_posted.TryDequeue(out posted))
            {
                Guard(posted);
            }
            Time.Advance();
            List<Behaviour> behaviours = ActiveBehaviours();
            foreach (Behaviour b in behaviours)
            {
                if (!b.m_started && b.isActiveAndEnabled)
                {
                    b.m_started = true;
                    Call(b, "Start");
                }
            }
            s_inFixedUpdate = true;
            while (Time.TakeFixedStep())
            {
                CallAll(behaviours, "FixedUpdate");
            }
            s_inFixedUpdate = false;
            CallAll(behaviours, "Update");
            RunInvokes(behaviours);
            foreach (AsyncOperation op in s_asyncLoads.ToArray())
            {
                // Progress jumps to 0.9 on the first frame and the scene is queued on a later
                // frame; Unity raises progress as loading goes on, and likewise holds it at 0.9
                // while allowSceneActivation is false.
                if (op.progress < 0.9f)
                {
                    op.progress = 0.9f;
                }
                else if (op.allowSceneActivation && s_pendingScene == null)
                {
                    s_asyncLoads.Remove(op);
                    s_pendingScene = op.m_scene;
                    s_pendingOp = op;
                }
            }
            StepCoroutines(false);
            if (OnFrame != null)
            {
                Guard(OnFrame);
            }
            CallAll(behaviours, "LateUpdate");
            DestroyDue();
            if (s_pendingScene != null)
            {
                DoLoadScene();
            }
            StepCoroutines(true);
            DestroyDue();
        }

        private static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            if (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Errors.Add(e);
            Debug.LogException(e);
            if (ScriptException != null)
            {
                ScriptException(e);
            }
        }

        private static List<Behaviour> ActiveBehaviours()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in LiveObjects())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.m_components)
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled)
                    {
                        list.Add(b);
                    }
                }
            }
            return list;
        }

        private static void CallAll(List<Behaviour> behaviours, string message)
        {
            foreach (Behaviour b in behaviours)
            {
                if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed)
                {
                    Call(b, message);
                }
            }
        }

        private static void RunInvokes(List<Behaviour> behaviours)
        {
            foreach (Behaviour b in behaviours)
            {
                MonoBehaviour mb = b as MonoBehaviour;
                if (mb == null || mb.m_invokes.Count == 0)
                {
                    continue;
                }
                foreach (Invocation inv in mb.m_invokes.ToArray())
                {
                    if (Time.time < inv.m_time || mb.m_destroyed || !mb.gameObject.activeInHierarchy || !mb.m_invokes.Contains(inv))
                    {
                        continue;
                    }
                    if (inv.m_repeat > 0f)
                    {
                        inv.m_time += inv.m_repeat;
                    }
                    else
                    {
                        mb.m_invokes.Remove(inv);
                    }
                    Call(mb, inv.m_method);
                }
            }
        }

        internal static void AddCoroutine(Coroutine co)
        {
            s_coroutines.Add(co);
        }

        internal static void RemoveCoroutine(Coroutine co)
        {
            s_coroutines.Remove(co);
        }

        private static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (!co.m_done && co.Ready(endOfFrame))
                {
                    co.Step();
                }
            }
        }

        // ---- objects and the scene ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go))
            {
                s_roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            s_roots.Remove(go);
        }

        internal static bool IsSceneRoot(GameObject go)
        {
            return s_sceneRoots.Contains(go);
        }

        internal static List<GameObject> Roots()
        {
            return s_roots.FindAll(g => !g.m_destroyed);
        }

        internal static List<GameObject> LiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in Roots())
            {
                AddTree(root, all);
            }
            return all;
        }

        private static void AddTree(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform child in go.m_transform.m_children)
            {
                AddTree(child.gameObject, all);
            }
        }

        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                WakeComponent(c);
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        internal static void WakeComponent(Component c)
        {
            if (c.m_destroyed)
            {
                return;
            }
            if (!c.m_awoken)
            {
                c.m_awoken = true;
                Call(c, "Awake");
            }
            Behaviour b = c as Behaviour;
            if (b != null && b.enabled && !b.m_enabledCalled && !b.m_destroyed && b.gameObject.activeInHierarchy)
            {
                b.m_enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        private static void Sleep(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                Disable(c);
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    mb.StopAllCoroutines();
                }
            }
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Sleep(child.gameObject);
            }
        }

        private static void Disable(Component c)
        {
            if (c.m_enabledCalled)
            {
                c.m_enabledCalled = false;
                Call(c, "OnDisable");
            }
        }

        internal static void ActivationChanged(GameObject go, bool before)
        {
            bool after = go.activeInHierarchy;
            if (before == after)
            {
                return;
            }
            if (after)
            {
                Wake(go);
            }
            else
            {
                Sleep(go);
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.m_gameObject == null || !b.m_gameObject.activeInHierarchy || b.m_destroyed)
            {
                return;
            }
            if (b.enabled)
            {
                WakeComponent(b);
            }
            else
            {
                Disable(b);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        private static void DestroyDue()
        {
            foreach (KeyValuePair<Object, float> pair in s_toDestroy.ToArray())
            {
                if (pair.Value <= Time.time)
                {
                    s_toDestroy.Remove(pair);
                    if (pair.Key)
                    {
                        DestroyNow(pair.Key);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component comp = obj as Component;
            if (go != null)
            {
                if (go.activeInHierarchy)
                {
                    Sleep(go);
                }
                Kill(go);
                Transform t = go.m_transform;
                if (t.m_parent != null)
                {
                    t.m_parent.m_children.Remove(t);
                }
                s_roots.Remove(go);
                s_sceneRoots.Remove(go);
            }
            else if (comp != null && !(comp is Transform))
            {
                Disable(comp);
                KillComponent(comp);
                comp.m_gameObject.m_components.Remove(comp);
            }
            else if (comp == null)
            {
                obj.m_destroyed = true;
            }
        }

        private static void Kill(GameObject go)
        {
            foreach (Transform child in go.m_transform.m_children.ToArray())
            {
                Kill(child.gameObject);
            }
            foreach (Component c in go.m_components.ToArray())
            {
                KillComponent(c);
            }
            go.m_destroyed = true;
        }

        private static void KillComponent(Component c)
        {
            if (c.m_destroyed)
            {
                return;
            }
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.m_invokes.Clear();
            }
            if (c.m_awoken)
            {
                Call(c, "OnDestroy");
            }
            c.m_destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            s_pendingScene = name;
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            op.m_scene = name;
            s_asyncLoads.Add(op);
            return op;
        }

        private static void DoLoadScene()
        {
            string name = s_pendingScene;
            s_pendingScene = null;
            foreach (GameObject root in Roots())
            {
                if (!root.m_dontDestroy)
                {
                    DestroyNow(root);
                }
            }
            Application.SetLoadedLevel(name);
            Time.SceneLoaded();
            if (s_pendingOp != null)
            {
                s_pendingOp.isDone = true;
                s_pendingOp.progress = 1f;
                s_pendingOp = null;
            }
            if (SceneLoaded != null)
            {
                BuildingScene = true;
                Guard(() => SceneLoaded(name));
                BuildingScene = false;
            }
        }

        // ---- script messages ----

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            string key = type.FullName + ":" + name + ":" + args;
            MethodInfo found;
            if (s_methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_methods[key] = found;
            return found;
        }

        internal static void Call(Component c, string message)
        {
            MethodInfo m = FindMethod(c.GetType(), message, 0);
            if (m == null)
            {
                return;
            }
            try
            {
                object result = m.Invoke(c, null);
                IEnumerator routine = result as IEnumerator;
                MonoBehaviour mb = c as MonoBehaviour;
                if (routine != null && mb != null)
                {
                    mb.StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        // SendMessage: a method with that name taking the value, or taking nothing.
        internal static bool CallMessage(Component c, string name, object value)
        {
            MethodInfo m = FindMethod(c.GetType(), name, 1);
            object[] args = new[] { value };
            if (m == null || (value != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
            {
                m = FindMethod(c.GetType(), name, 0);
                args = null;
            }
            if (m == null)
            {
                return false;
            }
            try
            {
                object result = m.Invoke(c, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null && c is MonoBehaviour)
                {
                    ((MonoBehaviour)c).StartCoroutine(routine);
                }
            }
            catch (Exception e)
            {
                Report(e);
            }
            return true;
        }

        // ---- placeholders ----

        private static bool IsEngineObjectType(Type t)
        {
            return typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t != typeof(TextAsset) && t != typeof(Object);
        }

        // Fills a script's public and [SerializeField] fields of engine object types that are
        // still empty, as the scene would have wired them.
        internal static void FillSceneFields(Component c)
        {
            // Unity leaves an unassigned object reference unassigned, but this stub puts an object
            // found in the scene or a placeholder in such a field; for arrays and lists it gives
            // empty ones, as Unity's serializer also does.
            Type type = c.GetType();
            if (type.Assembly == typeof(Engine).Assembly || s_fillDepth > 6)
            {
                return;
            }
            s_fillDepth++;
            try
            {
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsNotSerialized && !f.IsInitOnly && f.GetValue(c) == null)
                        {
                            object value = SceneValue(c, f.Name, f.FieldType);
                            if (value != null)
                            {
                                f.SetValue(c, value);
                            }
                        }
                    }
                }
            }
            finally
            {
                s_fillDepth--;
            }
        }

        private static object SceneValue(Component owner, string name, Type type)
        {
            if (type.IsArray && IsEngineObjectType(type.GetElementType()))
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) && IsEngineObjectType(type.GetGenericArguments()[0]))
            {
                return Activator.CreateInstance(type);
            }
            if (!IsEngineObjectType(type))
            {
                return null;
            }
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (typeof(Component).IsAssignableFrom(type) && type.Assembly != typeof(Engine).Assembly)
                {
                    Object live = Object.FindObjectOfType(type);
                    if (live != null)
                    {
                        return live;
                    }
                }
                Transform child = owner.transform.FindExisting(name);
                if (child == null || !child.gameObject.m_placeholder)
                {
                    GameObject go = new GameObject(name, true, true);
                    go.m_transform.SetParentRaw(owner.transform);
                    go.m_asset = false;
                    child = go.m_transform;
                }
                if (type == typeof(GameObject))
                {
                    return child.gameObject;
                }
                return child.gameObject.GetComponent(type);
            }
            Object asset = (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        internal static GameObject CreatePlaceholderAsset(string name)
        {
            return new GameObject(name, true, true);
        }

        internal static void Quit()
        {
            QuitRequested = true;
            PlayerPrefs.Save();
        }
    }
}
