// Stand-in for Unity's Animator: counts the normalized time of the state last played
// (seconds of game time since Play, one state = 1 second); nothing is animated.

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal float time;

        /// <summary>Whole loops done plus the fraction of the current one (state length 1 s).</summary>
        public float normalizedTime => time;
    }

    public class Animator : Behaviour
    {
        float startTime = float.NaN;      // the default state's clock starts when first read (or at Play)
        float startNormalized;

        /// <summary>Host hook: how many times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            startTime = Time.time;
            playCount++;
        }

        /// <summary>Leaves recorder playback mode, which this stand-in never enters: nothing to do (as in Unity outside playback).</summary>
        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (float.IsNaN(startTime)) startTime = Time.time;
            return new AnimatorStateInfo { time = startNormalized + (Time.time - startTime) };
        }
    }
}
