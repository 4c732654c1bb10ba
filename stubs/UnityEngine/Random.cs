// Stand-in for UnityEngine's Random (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public static class Random
    {
        private static int s_Seed = Environment.TickCount;
        private static System.Random s_Random = new System.Random(s_Seed);

        // The seed last given to InitState (or the start-up seed).
        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Random = new System.Random(seed);
        }

        // A float in [0, 1) (Unity's also includes 1).
        public static float value
        {
            get { return (float)s_Random.NextDouble(); }
        }

        // A float from min towards max (max itself excluded).
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }

        // An int in [min, max); min when max equals min; in (max, min] when max is below min, as in Unity.
        public static int Range(int min, int max)
        {
            if (max > min)
            {
                return (int)(min + (long)(s_Random.NextDouble() * ((long)max - min)));
            }

            if (max == min)
            {
                return min;
            }

            return (int)(min - (long)(s_Random.NextDouble() * ((long)min - max)));
        }

        // A point inside the circle of radius 1.
        public static Vector2 insideUnitCircle
        {
            get
            {
                double angle = s_Random.NextDouble() * 2.0 * Math.PI;
                double radius = Math.Sqrt(s_Random.NextDouble());
                return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
            }
        }
    }
}
