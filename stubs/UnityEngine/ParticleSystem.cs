// Stand-in for UnityEngine's ParticleSystem (engine stand-in, not the real engine).
namespace UnityEngine
{
    // No particles are simulated. The system keeps its settings and its play state: it plays from Play until Stop,
    // or, when not looping, until its duration has passed in scaled time.
    public class ParticleSystem : Component
    {
        [SerializeField] private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Loop = true;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_IsPlaying;
        private bool m_IsPaused;
        private float m_PlayStartTime;
        private float m_PausedTime;
        private int m_PlayCount;
        private int m_ClearCount;

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public bool isPlaying
        {
            get { return m_IsPlaying && !m_IsPaused && !HasFinished(); }
        }

        public bool isPaused
        {
            get { return m_IsPlaying && m_IsPaused; }
        }

        public bool isStopped
        {
            get { return !m_IsPlaying || (!m_IsPaused && HasFinished()); }
        }

        public bool isEmitting
        {
            get { return isPlaying; }
        }

        // Seconds played since the last Play.
        public float time
        {
            get
            {
                if (!m_IsPlaying)
                {
                    return 0f;
                }

                float elapsed = (m_IsPaused ? m_PausedTime : Time.time) - m_PlayStartTime;
                return m_Loop ? Mathf.Repeat(elapsed, m_Duration) : Mathf.Min(elapsed, m_Duration);
            }
        }

        // How many times Play started the system.
        internal int playCount
        {
            get { return m_PlayCount; }
        }

        // How many times Clear was called on the system.
        internal int clearCount
        {
            get { return m_ClearCount; }
        }

        public void Play(bool withChildren = true)
        {
            ForEach(withChildren, system => system.PlaySelf());
        }

        public void Pause(bool withChildren = true)
        {
            ForEach(withChildren, system => system.PauseSelf());
        }

        public void Stop(bool withChildren = true)
        {
            ForEach(withChildren, system => system.m_IsPlaying = false);
        }

        // Removes the particles alive. None are simulated, so only the call is recorded (clearCount); the play state
        // stays as it is, as in Unity.
        public void Clear(bool withChildren = true)
        {
            ForEach(withChildren, system => system.m_ClearCount++);
        }

        private void PlaySelf()
        {
            if (m_IsPlaying && m_IsPaused)
            {
                m_PlayStartTime += Time.time - m_PausedTime;
                m_IsPaused = false;
                return;
            }

            if (isPlaying)
            {
                return;
            }

            m_IsPlaying = true;
            m_IsPaused = false;
            m_PlayStartTime = Time.time;
            m_PlayCount++;
        }

        private void PauseSelf()
        {
            if (m_IsPlaying && !m_IsPaused)
            {
                m_IsPaused = true;
                m_PausedTime = Time.time;
            }
        }

        private bool HasFinished()
        {
            return !m_Loop && Time.time - m_PlayStartTime >= m_Duration;
        }

        private void ForEach(bool withChildren, System.Action<ParticleSystem> action)
        {
            if (!withChildren)
            {
                action(this);
                return;
            }

            ParticleSystem[] systems = GetComponentsInChildren<ParticleSystem>();
            bool selfIncluded = false;
            for (int i = 0; i < systems.Length; i++)
            {
                if (ReferenceEquals(systems[i], this))
                {
                    selfIncluded = true;
                }

                action(systems[i]);
            }

            if (!selfIncluded)
            {
                action(this);
            }
        }

        // The main settings, written straight back into the system as in Unity.
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxGradient startColor
            {
                get { return m_System.m_StartColor; }
                set { m_System.m_StartColor = value; }
            }

            public float duration
            {
                get { return m_System.m_Duration; }
                set { m_System.m_Duration = value; }
            }

            public bool loop
            {
                get { return m_System.m_Loop; }
                set { m_System.m_Loop = value; }
            }

            public bool playOnAwake
            {
                get { return m_System.m_PlayOnAwake; }
                set { m_System.m_PlayOnAwake = value; }
            }
        }

        // A colour setting: one colour, or a random pick between two.
        [System.Serializable]
        public struct MinMaxGradient
        {
            private Color m_ColorMin;
            private Color m_ColorMax;
            private bool m_TwoColors;

            public MinMaxGradient(Color color)
            {
                m_ColorMin = color;
                m_ColorMax = color;
                m_TwoColors = false;
            }

            public MinMaxGradient(Color min, Color max)
            {
                m_ColorMin = min;
                m_ColorMax = max;
                m_TwoColors = true;
            }

            public Color color
            {
                get { return m_ColorMax; }
                set
                {
                    m_ColorMin = value;
                    m_ColorMax = value;
                    m_TwoColors = false;
                }
            }

            public Color colorMin
            {
                get { return m_ColorMin; }
                set { m_ColorMin = value; }
            }

            public Color colorMax
            {
                get { return m_ColorMax; }
                set { m_ColorMax = value; }
            }

            // A colour a particle would start with.
            public Color Evaluate(float lerpFactor)
            {
                return m_TwoColors ? Color.Lerp(m_ColorMin, m_ColorMax, lerpFactor) : m_ColorMax;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }
    }
}
