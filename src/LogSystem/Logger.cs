/*
 * Three wrappers pass messages to Unity's Debug at info, warning and error level. Each writes only
 * while EnableLog is true, so clearing that public static flag silences all of them at once.
 */
namespace LogSystem
{
    // The game's log: writes through the engine's Debug while enabled.
    public static class Logger
    {
        public static bool EnableLog = true;

        public static void Log(object _message)
        {
            if (EnableLog)
            {
                UnityEngine.Debug.Log(_message);
            }
        }

        public static void LogWarning(object _message)
        {
            if (EnableLog)
            {
                UnityEngine.Debug.LogWarning(_message);
            }
        }

        public static void LogError(object _message)
        {
            if (EnableLog)
            {
                UnityEngine.Debug.LogError(_message);
            }
        }
    }
}
