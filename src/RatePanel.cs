/*
 * Rating prompt shown over the mask panel, and each opening logs an analytics event. OK marks
 * HasRate as 1, opens the store rating page, logs the rating event and closes; No and the back key
 * just close.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class RatePanel : AbstractPanel
    {

        [SerializeField]
        private Button m_OKButton;

        [SerializeField]
        private Button m_NoButton;

        protected override void OnUIInit()
        {
            m_OKButton.onClick.AddListener(OnClickLinkStoreButton);
            m_NoButton.onClick.AddListener(OnClickCancelButton);
        }

        protected void OnClickLinkStoreButton()
        {
            // Once HasRate is 1, HomePanel's rate check no longer sets HasShowRate.
            GameMgr.S.databaseModule.HasRate = 1;
            TSingleton<SocialMgr>.S.OpenMarketRatePage();

            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_5STAR_RATE, "5star");

            CloseSelfPanel();
        }


        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_OPEN_RATE, "open");
        }

         public override BackKeyCodeResult OnBackKeyDown()
        {
            CloseSelfPanel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        private void OnClickCancelButton()
        {
            CloseSelfPanel();
        }
    }
}
