// Stand-in for Unity's audio (AudioClip, AudioSource): plain data; nothing is heard. A source "plays"
// a clip for clip.length seconds of unscaled time (forever when looping or when the length is 0).

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip() { }
        public AudioClip(float length) { this.length = length; }

        /// <summary>Seconds; tests give it to the constructor.</summary>
        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        bool playing, paused;
        float startedAt, pausedAt;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }

        float Elapsed => (paused ? pausedAt : Time.unscaledTime) - startedAt;

        public bool isPlaying
        {
            get
            {
                if (!playing || paused) return false;
                if (!loop && clip != null && clip.length > 0f && Elapsed >= clip.length) playing = false;
                return playing;
            }
        }

        public void Play()
        {
            if (paused && playing) { UnPause(); return; }
            playing = true; paused = false; startedAt = Time.unscaledTime;
        }

        public void Pause()
        {
            if (!playing || paused) return;
            paused = true; pausedAt = Time.unscaledTime;
        }

        void UnPause()
        {
            if (!paused) return;
            startedAt += Time.unscaledTime - pausedAt; paused = false;
        }

        public void Stop() { playing = false; paused = false; }
    }
}
