/*
 * Hosts the tabbed shop and pauses play while it is open. Opening hides the main banner ad, pauses
 * the level and sends the shop-open event; closing shows the banner again, resumes the level and
 * sends the close event. The first panel argument chooses the starting page, 0 by default, and
 * each toggle button switches to the page that matches its ID.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ShopPanel : AbstractPanel
    {
        /// <summary>
        /// Values are also page indices into m_Pages and m_ToggleButtons.
        /// </summary>
        public enum ShopMode
        {
            NONE = -1,
            DIAMOND = 0,
            BALL = 1,
            PACKAGE = 2,
        }

        [SerializeField]
        private ToggleButton[] m_ToggleButtons;
        [SerializeField]
        private Transform m_PageRoot;

        [SerializeField]
        private GameObject[] m_Pages;

        [SerializeField]
        private Button m_CloseButton;

        /// <summary>
        /// Starts at NONE (-1) so the first switch is never skipped.
        /// </summary>
        protected ShopMode m_CurrentShopMode = ShopMode.NONE;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(CloseSelfPanel);
            for (int i = 0; i < m_ToggleButtons.Length; ++i)
            {
                // Copied into a local so each listener captures its own button's ID rather than
                // the loop variable.
                var index = m_ToggleButtons[i].ID;
                m_ToggleButtons[i].ToggleBtn.onClick.AddListener(() =>
                {
                    Switch2Page(index);
                });
            }
        }

        protected override void OnOpen()
        {
            TSingleton<AdsMgr>.S.HideBannerAd(AdDefine.AD_PLACEMENT_MAIM_BANNER);
            GameplayMgr.S.PauseLevel();
            TSingleton<EventSystem>.S.Send(EventID.OnShopPanelOpen);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);

            int modeIndex = 0;
            if (args != null && args.Length > 0)
            {
                // args[0] is unboxed to int, so it must hold a boxed int-compatible value; a null
                // entry throws.
                modeIndex = (int)args[0];
            }

            Switch2Page(modeIndex);
        }

        protected override void OnClose()
        {
            TSingleton<AdsMgr>.S.ShowBannerAd(AdDefine.AD_PLACEMENT_MAIM_BANNER, AdSize.Banner, AdPosition.Top, 0, 0);
            GameplayMgr.S.ResumeLevel();
            TSingleton<EventSystem>.S.Send(EventID.OnShopPanelClose);
        }

        protected void Switch2Page(int index)
        {
            // Selecting the page that is already current does nothing.
            if (index == (int)m_CurrentShopMode)
            {
                return;
            }
            m_CurrentShopMode = (ShopMode)index;

            // Page i is paired with toggle button i by array position, so m_ToggleButtons must be
            // at least as long as m_Pages; an index outside the pages deactivates every page.
            for (int i = m_Pages.Length - 1; i >= 0; i--)
            {
                if (i == index)
                {
                    m_Pages[i].SetActive(true);
                    m_ToggleButtons[i].SetSelect(true);
                }
                else
                {
                    m_Pages[i].SetActive(false);
                    m_ToggleButtons[i].SetSelect(false);
                }
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            CloseSelfPanel();
            // Back closes the shop and returns PROCESS_AND_BLOCK.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

    }
}
