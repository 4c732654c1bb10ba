/*
 * Shows the text it is opened with and closes itself from a button: the button is hooked once in
 * OnUIInit, and each open, repeat opens included, sets the label.
 */
using UnityEngine;
using UnityEngine.UI;

using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// Shows the unlock message it is opened with (AchievementModule) until the close button.
    /// </summary>
    public class AchievementUnlockPanel : AbstractPanel
    {
        [SerializeField]
        private Text m_MessageLabel;

        [SerializeField]
        private Button m_CloseButton;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(OnClickCloseButton);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // No first argument, or a null one, leaves the label unchanged.
            if (args != null && args.Length > 0 && args[0] != null)
            {
                m_MessageLabel.text = args[0].ToString();
            }
        }

        private void OnClickCloseButton()
        {
            CloseSelfPanel();
        }
    }
}
