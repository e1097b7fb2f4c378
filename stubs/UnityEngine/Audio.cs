// Stand-in for Unity's AudioSource: it keeps time as a player would (a clip plays for its length); no sound is made.
namespace UnityEngine
{
    public sealed class AudioSource : Behaviour
    {
        bool m_Playing, m_Paused;
        float m_Time;
        float m_OneShotUntil;
        float m_DelayLeft;

        public AudioClip clip { get; set; }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }

        internal override void OnAttachedInternal() { EngineLoop.s_EngineUpdated.Add(this); }

        public void Play()
        {
            if (clip == null) return;
            m_Playing = true; m_Paused = false; m_Time = 0f; m_DelayLeft = 0f;
        }
        public void Stop() { m_Playing = false; m_Paused = false; m_Time = 0f; m_OneShotUntil = 0f; }
        public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
        /// <summary>
        /// volumeScale is ignored. The clip and time that Play uses are left unchanged, and only
        /// the latest end time of all one-shots (now plus the clip's length) is kept.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            m_OneShotUntil = Mathf.Max(m_OneShotUntil, Time.unscaledTime + clip.length);
        }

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
