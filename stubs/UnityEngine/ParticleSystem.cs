// Stand-in for UnityEngine's ParticleSystem (engine stand-in, not the real engine).
namespace UnityEngine
{
    // No particles; it plays until, unless looping, its duration has passed.
    public class ParticleSystem : Component
    {
        [SerializeField] private float m_Duration = 5f;
        [SerializeField] private bool m_Loop = true;
        [SerializeField] private bool m_PlayOnAwake = true;
        private bool m_IsPlaying;
        private float m_PlayStartTime;

        public MainModule main { get { return new MainModule(); } }

        public bool isPlaying { get { return m_IsPlaying && (m_Loop || Time.time - m_PlayStartTime < m_Duration); } }

        public void Play()
        {
            bool selfIncluded = false;
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                selfIncluded |= ReferenceEquals(system, this);
                system.PlaySelf();
            }
            if (!selfIncluded)
            {
                PlaySelf();
            }
        }

        /// <summary>
        /// The body is empty here; Unity's Clear removes the particles already emitted.
        /// </summary>
        public void Clear()
        {
        }

        private void PlaySelf()
        {
            if (!isPlaying)
            {
                m_IsPlaying = true;
                m_PlayStartTime = Time.time;
            }
        }

        public struct MainModule
        {
            public MinMaxGradient startColor
            {
                // The value is dropped here, whereas Unity's setter changes the start color of
                // particles emitted afterwards.
                set { }
            }
        }

        // Not kept: nothing is drawn.
        public struct MinMaxGradient
        {
            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient();
            }
        }
    }
}
