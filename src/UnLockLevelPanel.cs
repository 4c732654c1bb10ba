/*
 * Offers to unlock the next level by paying diamonds or by watching a rewarded ad. The cost is set
 * to 100 and shown on every open. Paying with enough diamonds deducts the cost; with too few, the
 * shop opens and this panel stays open. Either successful path closes the panel, raises the saved
 * max level by one, flushes it and sends a home refresh event.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UnLockLevelPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_CloseButton;
        [SerializeField]
        private Button m_BuyButton;
        [SerializeField]
        private Button m_FreeButton;
        [SerializeField]
        private Text m_DiamondText;

        private int m_NeddDiamond;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(OnClickClose);
            m_BuyButton.onClick.AddListener(OnClickBuy);
            m_FreeButton.onClick.AddListener(OnClickFree);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);

            m_NeddDiamond = 100;
            m_DiamondText.text = m_NeddDiamond.ToString();
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        private void OnClickBuy()
        {
            int diamondNumber = PlayerInfoMgr.GetDiamondCount();

            // For example, with 80 diamonds against a cost of 100 the shop opens and nothing is
            // deducted; with 100 or more, the cost is taken.
            if (diamondNumber < m_NeddDiamond)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel);
            }
            else
            {
                // Deducted as a negative add before the level is raised.
                PlayerInfoMgr.AddDiamondCount(-m_NeddDiamond);
                CloseSelfPanel();
                UnLocklevel();
            }

        }

        private void OnClickFree()
        {
            // The ad result arrives in OnShowADUnlockLevl; the panel stays open unless the ad both
            // shows and rewards.
            AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_UNLOCKLEVEL_REWARD).SetForceShow(true)
                .SetOnAdShowResultCallback(OnShowADUnlockLevl).Show(AdDefine.AD_TAG_UNLOCKLEVELPANEL);
        }

        private void UnLocklevel()
        {
            // Flushed right after the increment, so the new level is saved before the refresh
            // event is sent.
            GameMgr.S.databaseModule.maxLevel.value++;
            GameMgr.S.databaseModule.FlushData();
            TSingleton<EventSystem>.S.Send(EventID.OnHomeLevelRefesh);
        }

        private void OnShowADUnlockLevl(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // AD END 
            if (isShowSuccess && isRewardSuccess)
            {
                CloseSelfPanel();
                UnLocklevel();
            }
        }
    }

}
