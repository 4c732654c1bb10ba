/*
 * Offers a revive after a failed level, paid in diamonds or, when the player cannot afford it, by
 * watching a rewarded ad. A progress bar drains over the wait duration; when time runs out, the
 * panel hands over to the game-over info panel. The countdown pauses while the shop is open or an
 * ad is showing. The cost rises by 100 for each death already recorded in the level.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class RevivePanel : AbstractPanel
    {
        [SerializeField]
        protected Text m_DiamondCostLabel;

        [SerializeField]
        protected Button m_ContinueButton;

        [SerializeField]
        protected float m_WaitDuration = 5f;

        [SerializeField]
        protected Image m_ProgreeImage;
        
        [SerializeField]
        protected Image m_ImgAD;

        [SerializeField]
        protected Image m_ImgNormal;

        /// <summary>
        /// Seconds elapsed in the countdown; m_IsWaiting decides whether Update advances it.
        /// </summary>
        protected float m_Duration;
        protected bool m_IsWaiting;
        #region Panel Life Cycle
        protected override void OnUIInit()
        {
            m_ContinueButton.onClick.AddListener(OnClickContinueButton);
        }

        protected override void OnOpen()
        {
            m_IsWaiting = true;
            m_Duration = 0;
            // 监听 商店面板打开 和 商店面板关闭 事件 
            RegisterEvent(EventID.OnShopPanelOpen, OnShopPanelOpen);
            RegisterEvent(EventID.OnShopPanelClose, OnShopPanelClose);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            System.Action closeCB = OnClickCloseButton;

            OpenDependPanel(UIID.GameOverBasePanel, -1, closeCB);
            UpdateUI();

            int diamondCost = GetReviveCost();
            int diamondCount = PlayerInfoMgr.GetDiamondCount();

            // With too few diamonds the ad image replaces the normal one. The same comparison
            // picks the branch when Continue is pressed.
            m_ImgAD.gameObject.SetActive(diamondCount < diamondCost);
            m_ImgNormal.gameObject.SetActive(!m_ImgAD.gameObject.activeSelf);
        }
        #endregion

        private void Update()
        {
            if (!m_IsWaiting)
            {
                return;
            }

            // Stops advancing once elapsed time has passed the duration; m_Duration is reset only
            // when the panel opens.
            if (m_Duration > m_WaitDuration)
            {
                return;
            }
            m_Duration += Time.deltaTime;

            // 等待时间到后，自动关闭窗体进入 GameOver 界面
            if(m_Duration >= m_WaitDuration)
            {
                OnClickCloseButton();
            }
            else
            {
                // With the default 5 seconds, 2 seconds elapsed gives progress 0.4 and a fill of
                // 0.6, so the bar empties as time runs out.
                float progress = m_Duration / m_WaitDuration;
                m_ProgreeImage.fillAmount = 1 - progress;
            }
        }

        #region Private Methods
        protected void OnShopPanelOpen(int key, params object[] args)
        {
            m_IsWaiting = false;
        }

        protected void OnShopPanelClose(int key, params object[] args)
        {
            m_IsWaiting = true;
        }
        
        protected void UpdateUI()
        {
            m_DiamondCostLabel.text = GetReviveCost().ToString();
        }

        protected void OnClickContinueButton()
        {
            int diamondCost = GetReviveCost();
            int diamondCount = PlayerInfoMgr.GetDiamondCount();
            if (diamondCount >= diamondCost)
            {
                PlayerInfoMgr.AddDiamondCount(-diamondCost);
                GameplayMgr.S.ReviveLevel();
                CloseSelfPanel();
            }
            else
            {
                // Pauses the countdown so the panel does not close itself while the ad is on
                // screen.
                m_IsWaiting = false;
                TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "GameOverReward");
                AdDisplayer.Builder().SetOnAdShowResultCallback(OnAdFinishedEvent).SetForceShow(true)
                              .SetPlacementID(AdDefine.AD_PLACEMENT_GAMEOVER_REWARD).Show(AdDefine.AD_TAG_GAMEOVER);
            }
        }

        private void OnAdFinishedEvent(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            Debug.LogError("OnAdFinishedEvent");
            // Only an ad that was both shown and rewarded revives the player. That path also
            // counts the view, sets HasShowRate to 0 and flushes stored data before reviving. Any
            // other result opens the info panel, closes this one and re-arms waiting.
            if (isRewardSuccess && isShowSuccess)
            {
                GameMgr.S.databaseModule.viewAdVideo.value++;
                GameMgr.S.databaseModule.HasShowRate = 0;
                GameMgr.S.databaseModule.FlushData();
                GameplayMgr.S.ReviveLevel();
                CloseSelfPanel();
            }
            else // 打开 GameOver 突脸
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GameOverInfoPanel);
                CloseSelfPanel();
                m_IsWaiting = true;
            }
        }

        protected int GetReviveCost()
        {
            // For example, a diedCount of 2 gives 300 diamonds.
            return TMonoSingleton<LevelControl>.S.diedCount * 100 + 100;
        }

        /// <summary>
        /// Reached both from the base panel's close button, through the callback passed on open,
        /// and from the countdown when time runs out.
        /// </summary>
        protected void OnClickCloseButton()
        {
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GameOverInfoPanel);
            CloseSelfPanel();
        }
        #endregion
    }
}
