// Stand-in for UnityEngine's AudioClip (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Holds no sound, only its format. A clip made without data (an art placeholder) lasts one second.
    public class AudioClip : Object
    {
        private int m_Samples;
        private int m_Channels;
        private int m_Frequency;

        public AudioClip()
        {
            m_Samples = 44100;
            m_Channels = 1;
            m_Frequency = 44100;
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Samples = lengthSamples;
            clip.m_Channels = channels;
            clip.m_Frequency = frequency;
            return clip;
        }

        // Length in seconds.
        public float length
        {
            get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
        }

        public int samples
        {
            get { return m_Samples; }
        }

        public int channels
        {
            get { return m_Channels; }
        }

        public int frequency
        {
            get { return m_Frequency; }
        }
    }
}
