// Stand-in for UnityEngine's AudioSource (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // Nothing is heard. The source keeps its settings and play state (a clip plays for its length in real time,
    // a looping one until Stop) and counts what it was asked to play in playCount.
    public class AudioSource : Behaviour
    {
        [SerializeField] private AudioClip m_Clip;
        [SerializeField] private float m_Volume = 1f;
        [SerializeField] private float m_Pitch = 1f;
        [SerializeField] private bool m_Loop;
        [SerializeField] private bool m_Mute;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_IsPlaying;
        private bool m_IsPaused;
        private float m_PlayStartTime;
        private float m_PausedTime;

        // Every Play and PlayOneShot with a clip.
        internal int playCount;

        // The clip of the last Play or PlayOneShot.
        internal AudioClip lastPlayedClip;

        public AudioClip clip
        {
            get { return m_Clip; }
            set { m_Clip = value; }
        }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        public float pitch
        {
            get { return m_Pitch; }
            set { m_Pitch = value; }
        }

        public bool loop
        {
            get { return m_Loop; }
            set { m_Loop = value; }
        }

        public bool mute
        {
            get { return m_Mute; }
            set { m_Mute = value; }
        }

        public bool playOnAwake
        {
            get { return m_PlayOnAwake; }
            set { m_PlayOnAwake = value; }
        }

        // True from Play until Stop or until the clip has played through (never for a looping clip), while the
        // source is enabled on an active object.
        public bool isPlaying
        {
            get
            {
                if (!m_IsPlaying || m_IsPaused || m_Clip == null || !enabled || !gameObject.activeInHierarchy)
                {
                    return false;
                }

                return m_Loop || Elapsed() < m_Clip.length;
            }
        }

        // Playback position in seconds.
        public float time
        {
            get
            {
                if (!m_IsPlaying || m_Clip == null)
                {
                    return 0f;
                }

                float elapsed = m_IsPaused ? (m_PausedTime - m_PlayStartTime) * Math.Abs(m_Pitch) : Elapsed();
                float length = m_Clip.length;
                if (length <= 0f)
                {
                    return 0f;
                }

                return m_Loop ? Mathf.Repeat(elapsed, length) : Mathf.Min(elapsed, length);
            }
        }

        public void Play()
        {
            if (m_Clip == null)
            {
                return;
            }

            m_IsPlaying = true;
            m_IsPaused = false;
            m_PlayStartTime = Time.realtimeSinceStartup;
            playCount++;
            lastPlayedClip = m_Clip;
        }

        public void Stop()
        {
            m_IsPlaying = false;
            m_IsPaused = false;
        }

        public void Pause()
        {
            if (m_IsPlaying && !m_IsPaused)
            {
                m_IsPaused = true;
                m_PausedTime = Time.realtimeSinceStartup;
            }
        }

        public void UnPause()
        {
            if (m_IsPlaying && m_IsPaused)
            {
                m_PlayStartTime += Time.realtimeSinceStartup - m_PausedTime;
                m_IsPaused = false;
            }
        }

        // Plays clip once over whatever the source plays; the source's own clip and state do not change.
        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
                return;
            }

            playCount++;
            lastPlayedClip = clip;
        }

        private float Elapsed()
        {
            return (Time.realtimeSinceStartup - m_PlayStartTime) * Math.Abs(m_Pitch);
        }
    }
}
