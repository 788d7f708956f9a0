// Stand-in for Unity's engine (UnityEngine): Time, advanced by Host.Frame; written from the game's callers.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow, levelLoadAt;
        static float scale = 1f;

        /// <summary>The last frame's duration times timeScale (0 while timeScale is 0).</summary>
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float smoothDeltaTime => deltaTime;
        public static float time => (float)now;
        public static float unscaledTime => (float)unscaledNow;
        /// <summary>Simulated: the unscaled time the host has run (so tests stay repeatable).</summary>
        public static float realtimeSinceStartup => (float)unscaledNow;
        public static float timeSinceLevelLoad => (float)(now - levelLoadAt);
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * scale;
            now += deltaTime;
            unscaledNow += dt;
        }

        internal static void LevelLoaded() => levelLoadAt = now;

        internal static void Reset()
        {
            now = unscaledNow = levelLoadAt = 0;
            deltaTime = unscaledDeltaTime = 0f;
            scale = 1f;
            frameCount = 0;
        }
    }
}
