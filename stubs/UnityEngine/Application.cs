// Stand-in for the Unity engine (not engine code): the player application, a Linux player.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        // The environment variable that sets persistentDataPath (PlayerPrefs live there).
        public const string DataPathVariable = "GAME_PERSISTENT_DATA_PATH";

        private static string s_loadedLevelName = "";
        private static string s_persistentDataPath;

        public static int targetFrameRate = -1;

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static string unityVersion
        {
            get { return "5.6.0f3"; }
        }

        public static string dataPath
        {
            // Unity names this folder after the executable followed by _Data; here the folder name
            // is fixed.
            get { return Path.Combine(AppContext.BaseDirectory, "Game_Data"); }
        }

        public static string persistentDataPath
        {
            get
            {
                if (s_persistentDataPath == null)
                {
                    string fromEnv = Environment.GetEnvironmentVariable(DataPathVariable);
                    // Unity builds this path from the company and product names; here it is the
                    // environment variable, else a fixed folder under the local application data
                    // folder.
                    s_persistentDataPath = string.IsNullOrEmpty(fromEnv)
                        ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "game-player")
                        : fromEnv;
                }
                Directory.CreateDirectory(s_persistentDataPath);
                return s_persistentDataPath;
            }
        }

        internal static void SetPersistentDataPath(string path)
        {
            s_persistentDataPath = path;
        }

        public static string loadedLevelName
        {
            get { return s_loadedLevelName; }
        }

        internal static void SetLoadedLevel(string name)
        {
            s_loadedLevelName = name;
        }

        public static void LoadLevel(string name)
        {
            Engine.LoadScene(name);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.LoadSceneAsync(name);
        }

        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
