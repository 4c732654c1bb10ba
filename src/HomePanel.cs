/*
 * Main menu panel that wires its buttons to the shops, the store rating page and endless mode,
 * keeps the sound toggle in step with AudioMgr, and shows the player's total star count. During UI
 * setup it also turns on night mode in the database module. It opens the sign panel when signing
 * is available and the "Reward0" ad interface reports an ad ready for "facebook". Starting endless
 * mode may go through a rewarded ad first: OnClickEndlessButton chooses the ad path or the direct
 * path, OnShowAD handles the ad result, and both paths end in StartEndlessMode.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class HomePanel : AbstractPanel
    {

        [SerializeField]
        private Button m_EndlessButton;

        [SerializeField]
        private Button m_ShopButton;

        [SerializeField]
        private Button m_BallShopButton;

        [SerializeField]
        private Button m_AddDiamondButton;

        [SerializeField]
        private Button m_LikeButton;

        [SerializeField]
        private Text m_StarLabel;

        [SerializeField]
        private Button m_AchievementButton;

        [SerializeField]
        private Button m_LeardboardButton;

        [SerializeField]
        private Toggle m_SoundToggle;

        protected override void OnUIInit()
        {
            m_EndlessButton.onClick.AddListener(OnClickEndlessButton);
            m_AddDiamondButton.onClick.AddListener(OnClickAddDiamondButton);
            m_BallShopButton.onClick.AddListener(OnClickBallShopButton);
            m_ShopButton.onClick.AddListener(OnClickShopButton);
            m_AchievementButton.onClick.AddListener(OnClickAchievementButton);
            m_LeardboardButton.onClick.AddListener(OnClickLeardboardButton);
            // The like button goes straight to the store rating page and plays no click sound,
            // unlike the shop buttons.
            m_LikeButton.onClick.AddListener(() => {
                TSingleton<SocialMgr>.S.OpenMarketRatePage();
            });
            

            // The listener is added before isOn is assigned below, so that assignment, when it
            // changes the toggle, invokes the listener and writes AudioMgr's own value back to it.
            m_SoundToggle.onValueChanged.AddListener((isOn)=> {
                TMonoSingleton<AudioMgr>.S.isSoundEnable = isOn;
            });
            m_SoundToggle.isOn = TMonoSingleton<AudioMgr>.S.isSoundEnable;

            GameMgr.S.databaseModule.isNightMode = true;
            // The readiness result is used twice: it labels the analytics event (for example
            // "SignPanelShow_True") and it gates the sign panel below.
            bool isAdReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "SignPanelShow_" + isAdReady.ToString());
            // Both conditions must hold, so the sign panel stays closed when signing is allowed
            // but no ad is ready.
            if (TSingleton<SignSystem>.S.weekSignState.isSignAble&& isAdReady)
            {
                UIMgr.S.OpenPanel(UIID.SignPanel);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            UpdateUI();

            // Sets only the HasShowRate flag and opens nothing. For example, with HasRate and
            // HasShowRate both 0, a viewAdVideo of 4 sets the flag, while 3 or 0 leave it alone.
            // OnShowAD clears the flag after each fully rewarded ad.
            if(GameMgr.S.databaseModule.HasRate==0 && GameMgr.S.databaseModule.viewAdVideo.value % 2==0&& GameMgr.S.databaseModule.viewAdVideo.value!=0 && GameMgr.S.databaseModule.HasShowRate==0)
            {
                GameMgr.S.databaseModule.HasShowRate = 1;
            }

            TSingleton<EventSystem>.S.Send(EventID.OnChangeBgColor, -1);

            Anim.PlayJumpEffect(m_EndlessButton.transform, 10,0.5f,-1);

            // Closes any PausePanel still open whenever the home panel opens.
            TMonoSingleton<UIMgr>.S.ClosePanelAsUIID(UIID.PausePanel);
        }

        private void UpdateUI()
        {
            // Runs on every panel open rather than at UI setup, so the star total reflects levels
            // finished since the panel was built.
            m_StarLabel.text = PlayerInfoMgr.GetTotalStarCount().ToString();
        }

        private void OnClickBallShopButton()
        {
            // Opens the shop in BALL mode and, unlike the other shop buttons, plays no click
            // sound.
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel, ShopPanel.ShopMode.BALL);
        }

        private void OnClickShopButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel, ShopPanel.ShopMode.DIAMOND);
        }

        private void OnClickAchievementButton()
        {

        }

        private void OnClickLeardboardButton()
        {

        }

        /// <summary>
        /// Behaves the same as OnClickShopButton: a click sound, then the shop in DIAMOND mode.
        /// </summary>
        private void OnClickAddDiamondButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel, ShopPanel.ShopMode.DIAMOND);
        }

        private void OnClickEndlessButton()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");
            bool isAdReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "OpenEndless_" + isAdReady.ToString());
            if (isAdReady)
            {
                // The ad is shown only when one is ready and PlayLastTime is at least 30. For
                // example, 45 shows the ad, while 12.5 starts endless mode directly.
                if(TMonoSingleton<LevelControl>.S.PlayLastTime >= 30f)
                {
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "OpenEndless");
                    AdDisplayer.Builder().SetPlacementID("OpenEndlessReward").SetOnAdShowResultCallback(OnShowAD).Show("OpenEndless");
                }
                else
                {
                    StartEndlessMode();
                }
            }
            else
            {
                StartEndlessMode();
            }
        }
        /// <summary>
        /// Runs whatever the ad outcome. Only a shown and rewarded ad counts a view, flushes the
        /// data and clears HasShowRate. PlayLastTime is reset to 0 in every case, so a quick second
        /// click skips the ad.
        /// </summary>
        private void OnShowAD(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.viewAdVideo.value++;
                GameMgr.S.databaseModule.FlushData();
                GameMgr.S.databaseModule.HasShowRate = 0;
            }
            TMonoSingleton<LevelControl>.S.PlayLastTime = 0f;
            StartEndlessMode();
        }
        private void StartEndlessMode()
        {
            // The panel closes itself before the endless level is opened.
            CloseSelfPanel();
            GameplayMgr.S.OpenEndlessLevel();
        }

    }
}
