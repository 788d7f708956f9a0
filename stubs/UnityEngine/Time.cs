// Stand-in for Unity's engine (UnityEngine): Time, advanced by Host.Frame; written from the game's callers.
namespace UnityEngine
{
    public static class Time
    {
        internal static double now, unscaledNow;
        static float scale = 1f;

        /// <summary>The last frame's duration times timeScale (0 while timeScale is 0).</summary>
        public static float deltaTime { get; private set; }
        public static float time => (float)now;
        internal static float unscaledTime => (float)unscaledNow;
        public static float timeScale { get => scale; set => scale = value < 0f ? 0f : value; }
        internal static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            deltaTime = dt * scale;
            now += deltaTime;
            unscaledNow += dt;
        }

        internal static void Reset()
        {
            now = unscaledNow = 0;
            deltaTime = 0f;
            scale = 1f;
            frameCount = 0;
        }
    }
}
