/*
 * Shows the weekly sign-in reward and grants it, optionally doubled by watching a rewarded ad.
 * Opening logs the current sign index, refreshes every day cell, and shows the double button only
 * when the reward ad reports ready for the facebook network. Every path through the buttons and
 * the ad callback ends in GetReward, which signs, grants the reward and closes the panel, so a
 * failed or declined ad still gives the single reward.
 */
using UnityEngine;
using Ixberex;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// 签到面板
    /// </summary>
    public class SignPanel : AbstractPanel
    {
        [SerializeField]
        private Button m_GetButton;
        [SerializeField]
        private Button m_DoubleButton;
        [SerializeField]
        private SignPanelCell[] m_SignDays;

        protected override void OnUIInit()
        {
            m_GetButton.onClick.AddListener(OnClickGet);
            m_DoubleButton.onClick.AddListener(OnClickDouble);

        }

        protected override void OnPanelOpen(params object[] args)
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_OPEN_SIGNPANEL, TSingleton<SignSystem>.S.weekSignState.signAbleIndex.ToString());
            OpenDependPanel(EngineUI.MaskPanel);

            for (int i = 0; i < m_SignDays.Length; i++)
            {
                // Cell ids follow array order, so the first cell is day index 0.
                m_SignDays[i].Id = i;
                m_SignDays[i].UpdateUI(this);
            }

            bool faceIsReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "ShowSignPanel_" + faceIsReady);
            m_DoubleButton.gameObject.SetActive(faceIsReady);
        }

        private void OnClickGet()
        {
            GetReward(false);
        }

        private void OnClickDouble()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "SignPanel");
            // Readiness is checked again on tap because it can change while the panel is open.
            bool isReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "SignPanel_" + isReady);

            if (isReady)
            {
                AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_SIGNDOUBLE_REWARD)
                    .SetOnAdShowResultCallback(OnShowAD).Show(AdDefine.AD_TAG_SIGNPANEL);
            }
            else
            {
                // Falls back to the single reward so the tap is not left without effect.
                GetReward(false);
            }
        }

        private void OnShowAD(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // AD END 
            if (isShowSuccess && isRewardSuccess)
            {
                GetReward(true);
                // The ad counters are updated only on the doubled path, after the reward has been
                // granted.
                GameMgr.S.databaseModule.viewAdVideo.value++;
                GameMgr.S.databaseModule.FlushData();
                GameMgr.S.databaseModule.HasShowRate = 0;
            }
            else
            {
                GetReward(false);
            }
        }

        private void GetReward(bool isDouble)
        {
            // The reward row is looked up using signAbleIndex as it stands after Sign(), so any
            // change Sign() makes to that index decides which day's reward is paid.
            TSingleton<SignSystem>.S.weekSignState.Sign();
            var signData = TDSignTable.GetData(TSingleton<SignSystem>.S.weekSignState.signAbleIndex);
            int rewardNum = signData.rewardNum;
            if (isDouble)
            {
                // For example, a rewardNum of 50 becomes 100 when doubled.
                rewardNum *= 2;
            }
            DataClassHandler<PlayerInfo>.data.AddItemCount(signData.rewardItem, rewardNum);

            CloseSelfPanel();
        }
    }
}
