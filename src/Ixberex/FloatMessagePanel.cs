using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Shows the message it is opened with for SHOW_DURATION seconds (real time), then closes.
    /// A new message while it shows replaces the text and starts the time again. Opened with no
    /// message it waits, empty, for one.
    /// </summary>
    public class FloatMessagePanel : AbstractPanel
    {
        private const float SHOW_DURATION = 2f;

        [SerializeField]
        private Text m_MessageLabel;

        private float m_TimeLeft;
        private bool m_IsShowing;

        protected override void OnPanelOpen(params object[] args)
        {
            string message = args != null && args.Length > 0 && args[0] != null ? args[0].ToString() : null;
            if (message == null)
            {
                if (!m_IsShowing)
                {
                    SetText(string.Empty);
                }
                return;
            }

            SetText(message);
            m_TimeLeft = SHOW_DURATION;
            m_IsShowing = true;
        }

        private void Update()
        {
            if (!m_IsShowing)
            {
                return;
            }

            m_TimeLeft -= Time.unscaledDeltaTime;
            if (m_TimeLeft <= 0f)
            {
                m_IsShowing = false;
                CloseSelfPanel();
            }
        }

        private void SetText(string text)
        {
            if (m_MessageLabel == null)
            {
                Log.w("FloatMessagePanel: no m_MessageLabel to show \"" + text + "\"");
                return;
            }
            m_MessageLabel.text = text;
        }
    }
}
