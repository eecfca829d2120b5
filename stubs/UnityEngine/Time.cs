// Stand-in for the Unity engine's Time and Random: fixed 1/30 s frames and a seeded generator, so runs repeat.
using System;

namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameSeconds = 1.0 / 30.0;

        internal static int s_FrameCount;
        internal static double s_Time;
        internal static double s_Unscaled;
        internal static double s_LevelLoadTime;
        static float s_TimeScale = 1f;

        internal static void Reset()
        {
            s_FrameCount = 0;
            s_Time = 0;
            s_Unscaled = 0;
            s_LevelLoadTime = 0;
            s_TimeScale = 1f;
            fixedDeltaTime = 0.02f;
        }

        internal static void Advance()
        {
            s_Time += FrameSeconds * s_TimeScale;
            s_Unscaled += FrameSeconds;
        }

        public static float time { get { return (float)s_Time; } }
        public static float deltaTime { get { return (float)(FrameSeconds * s_TimeScale); } }
        /// <summary>
        /// This is never smoothed and always equals deltaTime.
        /// </summary>
        public static float smoothDeltaTime { get { return deltaTime; } }
        public static float unscaledTime { get { return (float)s_Unscaled; } }
        public static float unscaledDeltaTime { get { return (float)FrameSeconds; } }
        /// <summary>
        /// This is the sum of the fixed frame times, not measured wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)s_Unscaled; } }
        public static float timeSinceLevelLoad { get { return (float)(s_Time - s_LevelLoadTime); } }
        /// <summary>
        /// This follows time itself rather than stepping by fixedDeltaTime as in Unity, and nothing
        /// in the stub reads fixedDeltaTime or maximumDeltaTime.
        /// </summary>
        public static float fixedTime { get { return (float)s_Time; } }
        public static float fixedUnscaledTime { get { return (float)s_Unscaled; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static int frameCount { get { return s_FrameCount; } }
        public static int captureFramerate { get; set; }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = Math.Max(0f, value); }
        }
    }

    public static class Random
    {
        public const int DefaultSeed = 12345;
        static System.Random s_Rng = new System.Random(DefaultSeed);
        static int s_Seed = DefaultSeed;

        public struct State
        {
            internal int seed;
            internal int draws;
        }

        static int s_Draws;

        static double Next()
        {
            s_Draws++;
            return s_Rng.NextDouble();
        }

        public static void InitState(int seed)
        {
            s_Seed = seed;
            s_Rng = new System.Random(seed);
            s_Draws = 0;
        }

        [Obsolete]
        public static int seed
        {
            get { return s_Seed; }
            set { InitState(value); }
        }

        public static State state
        {
            get { return new State { seed = s_Seed, draws = s_Draws }; }
            set
            {
                InitState(value.seed);
                for (int i = 0; i < value.draws; i++) Next();
            }
        }

        public static float value { get { return (float)Next(); } }

        public static float Range(float min, float max) { return min + (float)Next() * (max - min); }

        public static int Range(int min, int max)
        {
            if (max <= min) return min;
            return min + (int)Math.Floor(Next() * (max - min));
        }

        public static Vector2 insideUnitCircle
        {
            get
            {
                double a = Next() * Math.PI * 2, r = Math.Sqrt(Next());
                return new Vector2((float)(Math.Cos(a) * r), (float)(Math.Sin(a) * r));
            }
        }

        public static Vector3 insideUnitSphere
        {
            get { Vector3 v = onUnitSphere; return v * (float)Math.Pow(Next(), 1.0 / 3.0); }
        }

        public static Vector3 onUnitSphere
        {
            get
            {
                double z = Next() * 2 - 1, a = Next() * Math.PI * 2, r = Math.Sqrt(1 - z * z);
                return new Vector3((float)(r * Math.Cos(a)), (float)(r * Math.Sin(a)), (float)z);
            }
        }

        public static Quaternion rotation { get { return Quaternion.Euler(value * 360f, value * 360f, value * 360f); } }

        /// <summary>
        /// Red, green and blue are drawn directly, where Unity draws hue, saturation and value and
        /// converts them to a color.
        /// </summary>
        public static Color ColorHSV() { return new Color(value, value, value, 1f); }

        internal static void Reset() { InitState(DefaultSeed); }
    }
}
