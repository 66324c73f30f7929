// Part of the stand-in for the Unity engine (not engine code): the engine's random numbers,
// drawn from one shared System.Random.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random s_random = new System.Random();

        // 0 to 1, both included.
        public static float value
        {
            get { return s_random.Next(0, 0x1000001) / (float)0x1000000; }
        }

        // A point inside the sphere of radius 1, evenly spread.
        public static Vector3 insideUnitSphere
        {
            get
            {
                while (true)
                {
                    Vector3 p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
                    if (p.sqrMagnitude <= 1f)
                    {
                        return p;
                    }
                }
            }
        }

        // min included, max excluded; max is returned only when it equals min.
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return min + s_random.Next(max - min);
            }
            if (max < min)
            {
                return max + 1 + s_random.Next(min - max);
            }
            return min;
        }

        // min and max both included.
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    }
}
