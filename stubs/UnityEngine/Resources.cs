// Stand-in for the Unity engine (not engine code): loads from the Resources/ folder beside the
// program. Text assets are the files there (any extension); art and prefabs are not in the
// repository, so those answer with blank placeholders named after the last part of the path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        public static string RootFolder
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static void ClearCache()
        {
            s_cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached)
            {
                return cached;
            }
            Object asset = LoadNew(path, type);
            s_cache[key] = asset;
            return asset;
        }

        private static Object LoadNew(string path, Type type)
        {
            string last = path.Substring(path.LastIndexOf('/') + 1);
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    return new TextAsset(last, File.ReadAllBytes(file));
                }
                if (type == typeof(TextAsset))
                {
                    return null;
                }
                // The same prefab as Load<GameObject> of the path.
                return Load(path, typeof(GameObject));
            }
            if (type == typeof(GameObject))
            {
                // Any path gives a blank placeholder prefab here, where Unity returns null when
                // the path holds no asset.
                return Engine.CreatePlaceholderAsset(last);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return ((GameObject)Load(path, typeof(GameObject))).GetComponent(type);
            }
            if (type.IsAbstract)
            {
                return null;
            }
            // Any other concrete type gets a fresh blank object named after the path, where Unity
            // returns null for a missing asset.
            Object blank = (Object)Activator.CreateInstance(type, true);
            blank.name = last;
            return blank;
        }

        private static string FindFile(string path)
        {
            string full = Path.Combine(RootFolder, path.Replace('/', Path.DirectorySeparatorChar));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string name = Path.GetFileName(full);
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) == name)
                {
                    return file;
                }
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return LoadAsync(path, typeof(Object));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return LoadAsync(path, typeof(T));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest request = new ResourceRequest();
            // Loads at once and hands back a request that is already done; in Unity the request
            // completes over later frames.
            request.asset = Load(path, type);
            request.isDone = true;
            request.progress = 1f;
            return request;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Unloads nothing here, though the operation reports itself finished; Unity frees
            // assets that nothing references.
            AsyncOperation op = new AsyncOperation();
            op.isDone = true;
            op.progress = 1f;
            return op;
        }

    }
}
