// Stand-in for UnityEngine's AudioSource (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Nothing is heard.
    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogWarning("PlayOneShot was called with a null AudioClip.");
            }
        }
    }
}
