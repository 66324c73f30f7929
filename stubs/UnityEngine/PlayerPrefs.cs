// Stand-in for the Unity engine (not engine code): PlayerPrefs kept in a file under
// Application.persistentDataPath, written on Save and at quit.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.json";
        // Each value is kept with its kind: "i" int, "f" float, "s" string.
        private static Dictionary<string, string[]> s_values;

        private static Dictionary<string, string[]> Values
        {
            get
            {
                if (s_values == null)
                {
                    Reload();
                }
                return s_values;
            }
        }

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FileName); }
        }

        internal static void Reload()
        {
            string file = FilePath;
            s_values = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string[]>>(File.ReadAllText(file))
                : new Dictionary<string, string[]>();
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        private static string Get(string key, string kind)
        {
            string[] v;
            return Values.TryGetValue(key, out v) && v[0] == kind ? v[1] : null;
        }

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            string v = Get(key, "i");
            return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = new[] { "i", value.ToString(CultureInfo.InvariantCulture) };
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0f);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            string v = Get(key, "f");
            return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Values[key] = new[] { "f", value.ToString("R", CultureInfo.InvariantCulture) };
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            return Get(key, "s") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = new[] { "s", value };
        }

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
        }

    }
}
