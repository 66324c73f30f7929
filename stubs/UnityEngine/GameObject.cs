// Stand-in for the Unity engine (not engine code): scene objects, their components and lookups.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal Transform m_transform;
        internal bool m_activeSelf = true;
        internal bool m_dontDestroy;
        // A placeholder stands for scene content or art that the repository lacks.
        internal bool m_placeholder;
        // An asset (a loaded prefab) is not in the scene and never wakes.
        internal bool m_asset;
        public int layer;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components)
            {
                AddComponent(t);
            }
        }

        internal GameObject(string name, bool placeholder, bool asset)
        {
            this.name = name;
            m_placeholder = placeholder;
            m_asset = asset;
            // A new object in Unity starts with a plain Transform, but a placeholder here starts
            // with a RectTransform instead.
            m_transform = placeholder ? new RectTransform() : new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            if (!asset)
            {
                Engine.AddRoot(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_destroyed || !m_activeSelf)
                {
                    return false;
                }
                Transform p = m_transform.m_parent;
                return p == null ? !m_asset : p.gameObject.activeInHierarchy;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_activeSelf = value;
            Engine.ActivationChanged(this, before);
        }

        public bool CompareTag(string t)
        {
            // Any string is compared as it stands, whereas Unity reports an error when the tag is
            // not defined.
            return tag == t;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(m_transform is RectTransform))
                {
                    m_transform.ReplaceWith(new RectTransform());
                }
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_gameObject = this;
            c.m_fromScene = Engine.BuildingScene;
            m_components.Add(c);
            foreach (RequireComponent req in type.GetCustomAttributes<RequireComponent>(true))
            {
                foreach (Type needed in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                {
                    if (needed != null && GetComponent(needed) == null)
                    {
                        AddComponent(needed);
                    }
                }
            }
            if (m_placeholder || Engine.IsSceneRoot(this))
            {
                Engine.FillSceneFields(c);
            }
            if (activeInHierarchy)
            {
                Engine.WakeComponent(c);
            }
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            // A placeholder answers with a blank component, as the scene would have held one. Once
            // a script of the game's own has been found on it (or the scene put one there), it is
            // taken to hold all of its scripts, so a check for another script answers null.
            if (m_placeholder && !m_destroyed && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface
                && (type.Assembly == typeof(GameObject).Assembly || !HoldsSceneScript()))
            {
                Component blank = AddComponent(type);
                blank.m_fromScene = true;
                return blank;
            }
            return null;
        }

        private bool HoldsSceneScript()
        {
            return m_components.Exists(c => c.m_fromScene && !c.m_destroyed && c.GetType().Assembly != typeof(GameObject).Assembly);
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in m_components)
            {
                if (!c.m_destroyed && c.GetType().Name == type)
                {
                    return c;
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return m_components.FindAll(c => !c.m_destroyed && type.IsInstanceOfType(c)).ToArray();
        }

        public T[] GetComponents<T>()
        {
            return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            if (all.Length > 0)
            {
                return all[0];
            }
            // When nothing in the tree matches, Unity gives null, but a placeholder here falls
            // back to GetComponent, which can add a blank component.
            return m_placeholder ? GetComponent<T>() : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(this, typeof(T), includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject go, Type type, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy && !go.m_asset)
            {
                return;
            }
            foreach (Component c in go.m_components)
            {
                if (!c.m_destroyed && type.IsInstanceOfType(c))
                {
                    found.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                Collect(child.gameObject, type, includeInactive, found);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                foreach (Component c in t.gameObject.m_components)
                {
                    if (!c.m_destroyed && c is T)
                    {
                        return (T)(object)c;
                    }
                }
            }
            // Unity gives null when no object up the parent chain holds a match, but a placeholder
            // here falls back to GetComponent, which can add a blank component.
            return m_placeholder ? GetComponent<T>() : default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in m_components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_destroyed)
                {
                    received |= Engine.CallMessage(c, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // Finds an active object by name or path; scene content that no live object supplies is a
        // placeholder named after the last part of the path, kept in the scene for the next lookup.
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            GameObject found = null;
            foreach (GameObject root in Engine.Roots())
            {
                if (parts.Length == 1)
                {
                    found = FindByName(root, parts[0]);
                }
                else if (root.name == parts[0])
                {
                    Transform t = root.m_transform.FindExisting(string.Join("/", parts, 1, parts.Length - 1));
                    found = t != null ? t.gameObject : null;
                }
                if (found != null)
                {
                    break;
                }
            }
            if (found != null)
            {
                return found.activeInHierarchy ? found : null;
            }
            // Unity's Find returns null when no active object matches, but this stub reuses or
            // creates a placeholder root named after the first part of the path.
            GameObject top = null;
            foreach (GameObject root in Engine.Roots())
            {
                if (root.name == parts[0] && root.m_placeholder)
                {
                    top = root;
                    break;
                }
            }
            if (top == null)
            {
                top = new GameObject(parts[0], true, false);
            }
            return parts.Length == 1 ? top : top.m_transform.Find(string.Join("/", parts, 1, parts.Length - 1)).gameObject;
        }

        private static GameObject FindByName(GameObject go, string name)
        {
            if (go.name == name)
            {
                return go;
            }
            foreach (Transform child in go.m_transform.m_children)
            {
                GameObject found = FindByName(child.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // Copies the tree (objects and blank components); the caller copies the fields.
        internal static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, src.m_placeholder, true);
            go.m_activeSelf = src.m_activeSelf;
            go.layer = src.layer;
            go.tag = src.tag;
            if (src.m_transform is RectTransform && !(go.m_transform is RectTransform))
            {
                go.m_transform.ReplaceWith(new RectTransform());
            }
            go.m_transform.CopyLocalFrom(src.m_transform);
            map[src] = go;
            map[src.m_transform] = go.m_transform;
            foreach (Component c in src.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                copy.m_fromScene = c.m_fromScene;
                go.m_components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.m_transform.m_children)
            {
                GameObject childCopy = CopyTree(child.gameObject, map);
                childCopy.m_asset = false;
                childCopy.m_transform.m_parent = go.m_transform;
                go.m_transform.m_children.Add(childCopy.m_transform);
            }
            return go;
        }
    }
}
