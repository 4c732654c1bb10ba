/*
 * Pause menu that pauses the level while open and resumes it on close. It offers retry, menu and
 * continue actions, plus a pair of sound buttons that show whichever matches AudioMgr's current
 * state. The back key and the continue button both just close the panel, and closing triggers
 * OnClose's resume.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class PausePanel : AbstractPanel
    {

        [SerializeField]
        private Button m_SoundOnButton;

        [SerializeField]
        private Button m_SoundOffButton;

        [SerializeField]
        private Button m_MenuButton;

        [SerializeField]
        private Button m_RetryButton;

        [SerializeField]
        private Button m_ContinueButton;

        protected override void OnUIInit()
        {
            m_SoundOnButton.onClick.AddListener(OnClickSoundOnButton);
            m_SoundOffButton.onClick.AddListener(OnClickSoundOffButton);
            m_RetryButton.onClick.AddListener(OnClickRetryButton);
            m_ContinueButton.onClick.AddListener(OnClickContinueButton);
            m_MenuButton.onClick.AddListener(OnClickMenuButton);

            // Only one of the two buttons is visible: the on button while sound is enabled, the
            // off button otherwise.
            m_SoundOffButton.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_SoundOnButton.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            OpenDependPanel(EngineUI.MaskPanel);
        }


        public override BackKeyCodeResult OnBackKeyDown()
        {
            CloseSelfPanel();
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        protected override void OnOpen()
        {
            GameplayMgr.S.PauseLevel();
        }

        protected override void OnClose()
        {
            GameplayMgr.S.ResumeLevel();
        }
        protected void OnClickMenuButton()
        {
            // Ends and cleans the level before closing, and closing still triggers the resume in
            // OnClose. The home panel then opens.
            GameplayMgr.S.ForceOverLevel();
            GameplayMgr.S.CleanLevel();
            CloseSelfPanel();
            UIMgr.S.OpenPanel(UIID.HomePanel);
        }

        protected void OnClickSoundOnButton()
        {
            // The on button turns sound off and swaps which button is visible; the off button does
            // the reverse.
            TMonoSingleton<AudioMgr>.S.isSoundEnable = false;
            m_SoundOffButton.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_SoundOnButton.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
        }

        protected void OnClickSoundOffButton()
        {
            TMonoSingleton<AudioMgr>.S.isSoundEnable = true;
            m_SoundOffButton.gameObject.SetActive(!TMonoSingleton<AudioMgr>.S.isSoundEnable);
            m_SoundOnButton.gameObject.SetActive(TMonoSingleton<AudioMgr>.S.isSoundEnable);
        }

        protected void OnClickRetryButton()
        {
            GameplayMgr.S.ForceOverLevel();
            GameplayMgr.S.CleanLevel();
            // The current level is reopened first; closing afterwards resumes it through OnClose.
            GameplayMgr.S.OpenLevel(TMonoSingleton<LevelControl>.S.currentLevelID);
            CloseSelfPanel();
        }

        protected void OnClickContinueButton()
        {
            CloseSelfPanel();
        }

    }
}
