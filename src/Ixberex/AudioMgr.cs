using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Plays short sounds by asset name while the sound switch (kept in PlayerPrefs, on by
    /// default) is on. Clips are loaded once through a ResLoader and played as one-shots on this
    /// object's AudioSource.
    /// </summary>
    public class AudioMgr : TMonoSingleton<AudioMgr>
    {
        private const string SOUND_ENABLE_KEY = "ixberex_sound_enable";

        private readonly Dictionary<string, AudioClip> m_ClipMap = new Dictionary<string, AudioClip>();
        private readonly HashSet<string> m_ShootSoundsThisFrame = new HashSet<string>();
        private int m_ShootFrame = -1;
        private ResLoader m_Loader;
        private AudioSource m_AudioSource;

        public bool isSoundEnable
        {
            get { return PlayerPrefs.GetInt(SOUND_ENABLE_KEY, 1) == 1; }
            set { PlayerPrefs.SetInt(SOUND_ENABLE_KEY, value ? 1 : 0); }
        }

        public void PlaySound(string name)
        {
            if (!isSoundEnable)
            {
                return;
            }

            Play(name);
        }

        /// <summary>
        /// For hit sounds that many objects raise in the same frame: a name plays at most once a
        /// frame.
        /// </summary>
        public void PlaySoundShoot(string name)
        {
            if (!isSoundEnable)
            {
                return;
            }

            if (m_ShootFrame != Time.frameCount)
            {
                m_ShootFrame = Time.frameCount;
                m_ShootSoundsThisFrame.Clear();
            }

            if (!m_ShootSoundsThisFrame.Add(name))
            {
                return;
            }

            Play(name);
        }

        private void Play(string name)
        {
            AudioClip clip = GetClip(name);
            if (clip == null)
            {
                return;
            }

            if (m_AudioSource == null)
            {
                m_AudioSource = GetComponent<AudioSource>();
                if (m_AudioSource == null)
                {
                    m_AudioSource = gameObject.AddComponent<AudioSource>();
                }
            }

            m_AudioSource.PlayOneShot(clip);
        }

        private AudioClip GetClip(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            AudioClip clip;
            if (m_ClipMap.TryGetValue(name, out clip) && clip != null)
            {
                return clip;
            }

            if (m_Loader == null)
            {
                m_Loader = ResLoader.Allocate("AudioMgr");
            }

            clip = m_Loader.LoadSync(name, typeof(AudioClip)) as AudioClip;
            if (clip == null)
            {
                Log.w("AudioMgr: no sound named " + name);
                return null;
            }

            m_ClipMap[name] = clip;
            return clip;
        }
    }
}
