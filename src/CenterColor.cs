/*
 * Recolours three sprite renderers whenever a background-colour event arrives on the shared event
 * system. The centre takes whatever the colour control returns for the event's index. The top and
 * bottom strips switch between two fixed tints depending on whether that index is negative.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class CenterColor : MonoBehaviour
    {
        #region Inspector Variables
        [SerializeField]
        protected SpriteRenderer m_CenterRenderer;

        [SerializeField]
        protected SpriteRenderer m_TopRenderer;

        [SerializeField]
        protected SpriteRenderer m_BottomRenerer;
        #endregion

        #region Life Cycle
        void Awake()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnChangeBgColor, OnChangeBgColor);
        }

        void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnChangeBgColor, OnChangeBgColor);
        }
        #endregion

        #region Private Methods
        private void OnChangeBgColor(int key, params object[] param)
        {
            // The first argument is converted to text and parsed, so any payload whose string form
            // is an integer works. Index 2 gives the half-transparent black strips, while index -1
            // gives the opaque fixed colour.
            int colorIndex = int.Parse(param[0].ToString());
            ChangeBgColor(colorIndex);
            if (colorIndex >= 0)
            {
                m_TopRenderer.color = new Color(0, 0, 0, 0.5f);
                m_BottomRenerer.color = new Color(0, 0, 0, 0.5f);
            }
            else
            {
                m_TopRenderer.color = new Color(0.1215f, 0.1411f, 0.149f, 1f);
                m_BottomRenerer.color = new Color(0.1215f, 0.1411f, 0.149f, 1f);
            }
        }

        private void ChangeBgColor(int index)
        {
            m_CenterRenderer.color = TSingleton<ColorControl>.S.GetBgColor(index);
        }
        #endregion
    }
}
