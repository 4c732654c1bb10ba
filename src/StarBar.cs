/*
 * Singleton component that holds a button and a finger position for other code to read and set.
 * starButton falls back to the Button on the same GameObject when none is assigned and caches it
 * in the field.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class StarBar : MonoSingleton
    {
        [SerializeField]
        private Button m_Button;

        private Vector2 m_TouchPos;
        public Button starButton
        {
            get
            {
                if(m_Button == null)
                {
                    m_Button = GetComponent<Button>();
                    return m_Button;
                }
                else
                {
                    return m_Button;
                }
            }
            set
            {
                m_Button = value;
            }
        }

        /// <summary>
        /// Stores only what callers set; nothing in this class writes it otherwise.
        /// </summary>
        public Vector2 currentFingerPos
        {
            get
            {
                return m_TouchPos;
            }
            set
            {
                m_TouchPos = value;
            }
        }

        void Update()
        {

        }
    }
}
