/*
 * Provides the shared frame for end-of-level panels. It opens a mask panel beneath itself, offers
 * a shop button, and has a close button whose behaviour the opener can supply as the first open
 * argument. When that argument is missing or is not an Action, closing simply closes this panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GameOverBasePanel : AbstractPanel
    {
        [SerializeField]
        protected Button m_CloseButton;

        [SerializeField]
        protected Button m_AddDiamondButton;
        
        protected System.Action m_OnCloseClick;

        

        #region Panel Life Cycle
        protected override void OnUIInit()
        {
            m_AddDiamondButton.onClick.AddListener(OnClickAddDiamondButton);
            m_CloseButton.onClick.AddListener(OnClickCloseButton);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            // Reset on every open so a callback from an earlier opening is not reused.
            m_OnCloseClick = null;
            if (args != null && args.Length > 0)
            {
                m_OnCloseClick = args[0] as System.Action;
            }

        }
        #endregion

        #region Private Methods
        protected void OnClickAddDiamondButton()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel);
        }

        protected void OnClickCloseButton()
        {
            if (m_OnCloseClick != null)
            {
                m_OnCloseClick();
            }
            else
            {
                CloseSelfPanel();
            }
        }
        #endregion
    }
}
