/*
 * Base class for level parts that react to the level lifecycle. LevelControl assigns itself to
 * each component's levelControl and then calls the matching virtual hook at each stage: init,
 * start, playing, dying, revive, pause, resume, over and clean.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelComponment : MonoBehaviour
    {
        private LevelControl m_LevelControl;
        public LevelControl levelControl
        {
            get { return m_LevelControl; }
            set
            {
                // Assigning the control also runs OnLevelComponmentInit, so subclasses can do
                // setup that needs the control.
                m_LevelControl = value;
                OnLevelComponmentInit();
            }
        }

        public bool isLevelRunning
        {
            get
            {
                // Before a control has been assigned, the component reports that the level is not
                // running.
                if (m_LevelControl == null)
                {
                    return false;
                }

                return levelControl.isLevelRunning;
            }
        }

        protected virtual void OnLevelComponmentInit()
        {
        }

        public virtual void OnLevelInit()
        {
        }

        public virtual void OnLevelStart()
        {
        }

        public virtual void OnLevelPlaying()
        {
        }

        public virtual void OnLevelDying()
        {
        }

        public virtual void OnLevelRevive()
        {
        }

        public virtual void OnLevelPause()
        {
        }

        public virtual void OnLevelResume()
        {
        }

        public virtual void OnLevelOver()
        {
        }

        public virtual void OnLevelClean()
        {
        }
    }
}
