/*
 * Drives an eight-slot reward wheel and its panel. Opening the panel resets the wheel and fills
 * each slot from TDWheelTable ids 1 to 8. The spin button picks a random index and Wheel tweens to
 * that slot. On completion the slot plays its icon animation and the panel adds the item to
 * PlayerInfo. A rewarded ad from the Double button triggers one more spin, whose result is granted
 * the same way.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class Wheel : MonoBehaviour
    {
        [SerializeField]
        private Image m_WheelBg;

        private WheelPanel m_Panel;

        [SerializeField]
        private WheelReward[] m_Rewards;

        public void InitWheel(WheelPanel parent)
        {
            m_Panel = parent;
            // Resets to zero so ToWheel's absolute target lands on the chosen slot from the same
            // start on each open.
            m_WheelBg.transform.rotation = Quaternion.Euler(Vector3.zero);

            for (int i = 0; i < 8; i++)
            {
                // Table ids are 1-based, so slot i uses id i + 1; m_Rewards needs at least eight
                // entries.
                var tdWheel = TDWheelTable.GetData(i + 1);

                m_Rewards[i].Init(m_Panel, tdWheel.icon, tdWheel.rewardNum, i);
            }
        }

        public void ToWheel(int rewardIndex)
        {
            // 67.5 - 45 * rewardIndex cancels the slot angle -67.5 + 45 * index set in
            // WheelReward.Init, so the chosen slot ends at zero after 20 whole turns. Example:
            // rewardIndex 3 gives 7132.5 against a slot at 67.5. SetUpdate(true) keeps it spinning
            // while timeScale is 0.
            m_WheelBg.transform.DORotate(new Vector3(0, 0, 20 * 360 + 67.5f - (45f * rewardIndex)), 5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).SetUpdate(true).OnComplete(() =>
            {
                m_Rewards[rewardIndex].RewardItem();
                m_Panel.OnWheelComplete();
            });
        }
    }

    public class WheelPanel : Ixberex.AbstractPanel
    {
        [SerializeField]
        private Button m_WheelButton;

        [SerializeField]
        private Button m_CloseButton;

        [SerializeField]
        private Button m_DoubleButton;

        [SerializeField]
        private Wheel m_Wheel;

        /// <summary>
        /// -1 until the first spin; GetReward reads it as the slot index.
        /// </summary>
        int m_rewardIndex = -1;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(OnClickClose);
            m_WheelButton.onClick.AddListener(OnClickWheel);
            m_DoubleButton.onClick.AddListener(OnClickDouble);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel<Ixberex.EngineUI>(Ixberex.EngineUI.MaskPanel);

            m_Wheel.InitWheel(this);
        }

        private void OnClickClose()
        {
            CloseSelfPanel();
        }

        private void OnClickWheel()
        {
            // Hiding Spin and Close keeps the panel from being spun again or closed while the
            // tween runs.
            m_WheelButton.interactable = false;
            m_WheelButton.gameObject.SetActive(false);
            m_CloseButton.gameObject.SetActive(false);
            Spin();
        }

        private void Spin()
        {
            m_rewardIndex = Ixberex.RandomHelper.Range(0, 7);
            m_Wheel.ToWheel(m_rewardIndex);
        }

        private void OnClickDouble()
        {
            // Hidden before the ad so each spin can request it once; if the ad fails, OnShowAd
            // does nothing and only Close stays visible.
            m_DoubleButton.gameObject.SetActive(false);
            Ixberex.AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_WHEEL_REWARD).SetOnAdShowResultCallback(OnShowAd).Show(AdDefine.AD_TAG_WHEELPANEL);
        }

        void OnShowAd(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                // Spins again with a new index, Close hidden, and OnWheelComplete grants that spin's reward.
                m_CloseButton.gameObject.SetActive(false);
                Spin();
            }
        }

        void GetReward(bool isDouble)
        {
            // Same 1-based id mapping as InitWheel; with isDouble an amount of 50 becomes 100.
            var tdWheel = TDWheelTable.GetData(m_rewardIndex + 1);
            int rewardNum = tdWheel.rewardNum;

            if (isDouble)
            {
                rewardNum *= 2;
            }

            Ixberex.DataClassHandler<PlayerInfo>.data.AddItemCount(tdWheel.rewardItem, rewardNum);

        }

        public void OnWheelComplete()
        {
            GetReward(false);

            m_CloseButton.gameObject.SetActive(true);
            m_DoubleButton.gameObject.SetActive(true);
            // Double is shown after every spin but is clickable only while the "Reward0" ad
            // interface reports ready.
            m_DoubleButton.interactable = Ixberex.TSingleton<Ixberex.AdsMgr>.S.GetAdInterface("Reward0").isAdReady;
        }
    }
}
