// Stand-in for Unity's Animator: keeps the state last played and counts its normalized time
// (seconds of game time since Play, one state = 1 second); nothing is animated.

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float time;

        /// <summary>Whole loops done plus the fraction of the current one (state length 1 s).</summary>
        public float normalizedTime => time;
        public float length => 1f;
        public bool loop => false;
    }

    public class Animator : Behaviour
    {
        string state = "";
        float startTime = float.NaN;      // the default state's clock starts when first read (or at Play)
        float startNormalized;

        public float speed { get; set; } = 1f;

        /// <summary>Host hook: how many times Play was called.</summary>
        public int playCount { get; private set; }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!string.IsNullOrEmpty(stateName)) state = stateName;
            startNormalized = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
            startTime = Time.time;
            playCount++;
        }

        /// <summary>Leaves recorder playback mode, which this stand-in never enters: nothing to do (as in Unity outside playback).</summary>
        public void StopPlayback() { }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (float.IsNaN(startTime)) startTime = Time.time;
            return new AnimatorStateInfo { stateName = state, time = startNormalized + (Time.time - startTime) * speed };
        }
    }
}
