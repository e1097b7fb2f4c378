// Stand-in for Unity's audio components: AudioSource and AudioListener keep time as a player would (a clip plays for its length); no sound is made.
namespace UnityEngine
{
    public sealed class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public sealed class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_Time;
        float m_OneShotUntil;
        float m_DelayLeft;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float spatialBlend { get; set; }
        public float panStereo { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public float time { get { return m_Time; } set { m_Time = value; } }

        /// <summary>Playing until the clip's length has passed (or until stopped when looping).</summary>
        public bool isPlaying
        {
            get { return (m_Playing && !m_Paused) || Time.unscaledTime < m_OneShotUntil; }
        }

        internal override void OnAttachedInternal() { EngineLoop.s_EngineUpdated.Add(this); }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true; m_Paused = false; m_Time = 0f; m_DelayLeft = 0f;
        }
        public void Play(ulong delay) { PlayDelayed(delay / 44100f); }
        public void PlayDelayed(float delay) { Play(); m_DelayLeft = delay; }
        public void PlayScheduled(double time) { Play(); }
        public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; m_OneShotUntil = 0f; }
        public void Pause() { if (m_Playing) m_Paused = true; }
        public void UnPause() { m_Paused = false; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            m_OneShotUntil = Mathf.Max(m_OneShotUntil, Time.unscaledTime + clip.length);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        internal override void EngineUpdateInternal()
        {
            if (!m_Playing || m_Paused) return;
            float dt = Time.unscaledDeltaTime;
            if (m_DelayLeft > 0f) { m_DelayLeft -= dt; return; }
            m_Time += dt * Mathf.Abs(pitch);
            float len = clip != null ? clip.length : 0f;
            if (m_Time >= len)
            {
                if (loop && len > 0f) m_Time %= len;
                else if (!loop) { m_Playing = false; m_Time = 0f; }
            }
        }
    }
}
