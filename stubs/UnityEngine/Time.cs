// Stand-in for the Unity engine (not engine code): the frame clock; a frame is 1/60 s.
namespace UnityEngine
{
    public static class Time
    {
        private static float s_time;
        private static float s_deltaTime;
        private static float s_unscaledTime;
        private static float s_timeScale = 1f;
        private static float s_levelLoadTime;
        private static double s_fixedTime;
        private static int s_frameCount;

        public static float fixedDeltaTime = Engine.FrameTime;

        public static float time
        {
            get { return s_time; }
        }

        public static float deltaTime
        {
            get { return Engine.InFixedUpdate ? fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float realtimeSinceStartup
        {
            // Grows by one frame time at each Advance, not with the wall clock as in Unity, so it
            // stands still between frames.
            get { return s_unscaledTime; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        internal static void Advance()
        {
            s_frameCount++;
            s_deltaTime = Engine.FrameTime * s_timeScale;
            s_time += s_deltaTime;
            s_unscaledTime += Engine.FrameTime;
        }

        internal static bool TakeFixedStep()
        {
            if (fixedDeltaTime > 0f && s_fixedTime + fixedDeltaTime <= s_time + 1e-5)
            {
                s_fixedTime += fixedDeltaTime;
                return true;
            }
            return false;
        }

        internal static void SceneLoaded()
        {
            s_levelLoadTime = s_time;
        }

        internal static void ResetClock()
        {
            s_time = 0f;
            s_deltaTime = 0f;
            s_unscaledTime = 0f;
            s_timeScale = 1f;
            s_levelLoadTime = 0f;
            s_fixedTime = 0.0;
            s_frameCount = 0;
        }
    }
}
