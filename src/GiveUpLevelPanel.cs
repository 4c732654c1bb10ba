/*
 * Confirms giving up the current level. The level is paused while the panel is open and resumed
 * when it closes. OK shows the pause interstitial ad, and its result callback ends and clears the
 * level, closes the panel and opens the home panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Ixberex;

namespace SydaTia.Game
{
    public class GiveUpLevelPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_OkButton;

        [SerializeField]
        private Button m_CancelButton;

        protected override void OnUIInit()
        {
            m_OkButton.onClick.AddListener(OnClickOKButton);
            m_CancelButton.onClick.AddListener(CloseSelfPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnOpen()
        {
            GameplayMgr.S.PauseLevel();
        }

        protected override void OnClose()
        {
            GameplayMgr.S.ResumeLevel();
        }


        private void OnClickOKButton()
        {
            AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_PAUSE_INTER).SetOnAdShowResultCallback(OnRestartADEvent).Show(AdDefine.AD_TAG_PAUSEPANEL);
        }

        private void OnRestartADEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            StartCoroutine(DoRestart(isShowSuccess));
        }



        private IEnumerator DoRestart(bool delay)
        {
            // Ending and cleaning happen before CloseSelfPanel, whose OnClose resumes the level.
            GameplayMgr.S.ForceOverLevel();
            GameplayMgr.S.CleanLevel();
            if (delay)
            {
                // After a shown ad, the home panel opens a tenth of a second later in real time,
                // unaffected by time scale, and gets false. Without an ad it opens at once and
                // gets true.
                yield return new WaitForSecondsRealtime(0.1f);
            }

            CloseSelfPanel();
            UIMgr.S.OpenPanel(UIID.HomePanel, !delay);
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            CloseSelfPanel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }
    }
}
