// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): values kept
// in PlayerPrefs under a masked key name, masked themselves, and marked with their type so that a
// value edited by hand or of another type reads back as the default.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Raises no alteration event, unlike the toolkit's ObscuredPrefs, which can report a stored
    /// value that was edited by hand; here an edited entry is not reported.
    /// </summary>
    public static class ObscuredPrefs
    {
        private const string Secret = "fps-obscured-prefs";

        public static bool GetBool(string key, bool defaultValue = false)
        {
            string plain = Get(key, "bool");
            return plain == null ? defaultValue : plain == "1";
        }

        public static void SetBool(string key, bool value)
        {
            Set(key, "bool", value ? "1" : "0");
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string plain = Get(key, "int");
            return plain == null ? defaultValue : int.Parse(plain, CultureInfo.InvariantCulture);
        }

        public static void SetInt(string key, int value)
        {
            Set(key, "int", value.ToString(CultureInfo.InvariantCulture));
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            string plain = Get(key, "float");
            return plain == null ? defaultValue : float.Parse(plain, CultureInfo.InvariantCulture);
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, "float", value.ToString("R", CultureInfo.InvariantCulture));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Get(key, "string") ?? defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, "string", value);
        }

        // The value of that type stored under the key, or null.
        private static string Get(string key, string type)
        {
            string plain = Unmask(PlayerPrefs.GetString(StoredKey(key), null), key);
            return plain != null && plain.StartsWith(type + ":") ? plain.Substring(type.Length + 1) : null;
        }

        private static void Set(string key, string type, string value)
        {
            PlayerPrefs.SetString(StoredKey(key), Mask(type + ":" + value, key));
        }

        private static string StoredKey(string key)
        {
            return Mask(key, Secret);
        }

        private static string Mask(string plain, string salt)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(plain), salt));
        }

        private static string Unmask(string stored, string salt)
        {
            if (string.IsNullOrEmpty(stored))
            {
                return null;
            }
            try
            {
                return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(stored), salt));
            }
            catch (FormatException)
            {
                return null;
            }
        }

        private static byte[] Xor(byte[] data, string salt)
        {
            byte[] mask = Encoding.UTF8.GetBytes(Secret + salt);
            byte[] result = new byte[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                result[i] = (byte)(data[i] ^ mask[i % mask.Length] ^ (i * 31 + 7));
            }
            return result;
        }
    }
}
