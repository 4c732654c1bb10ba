/*
 * Drives the in-game HUD. Opening starts looping fades, subscribes to level events through
 * RegisterEvent and shows the top banner, and closing hides the banner. OnPanelOpen picks the
 * endless or level layout from the current level's table entry. It then calls each update handler
 * once with key 0, so the HUD matches the current state before any event arrives. After that,
 * level events refresh the score and star progress, the force-finish button, the speed-up tag, the
 * danger warning and whether the shooting controls show, each reading its state from LevelControl.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GamePanel : AbstractPanel
    {
        [SerializeField]
        private Button m_PauseButton;

        [SerializeField]
        private BoostButton[] m_BoostButtons;

        [SerializeField]
        private Image m_ScorePregress;

        [SerializeField]
        private Image[] m_StarImage;

        [SerializeField]
        private Text[] m_ScoreLabel;

        [SerializeField]
        private Text[] m_HighScoreLabel;

        [SerializeField]
        private GameObject m_EndlessModeRoot;

        [SerializeField]
        private GameObject m_LevelModeRoot;

        [SerializeField]
        private Button m_FinishSimulationButton;

        [SerializeField]
        private Image m_SpeedUpTag;


        [SerializeField]
        private GameObject m_ControlRoot;

        [SerializeField]
        private GameObject m_WarningRoot;

        [SerializeField]
        private GameObject m_FlashImageRoot;

        [SerializeField]
        private GameObject m_FlashImage;

        /// <summary>
        /// Set by SelectUIMode. None means a level ID of zero or below, and in that case neither
        /// layout root is toggled.
        /// </summary>
        [SerializeField]
        private UIMode m_UIMode;

        protected enum UIMode
        {
            None,
            Endless,
            Level
        }

        protected override void OnUIInit()
        {
            m_FinishSimulationButton.onClick.AddListener(OnClickFinishSimulationButton);
            m_PauseButton.onClick.AddListener(OnClickPauseButton);
        }

        protected override void OnOpen()
        {
            m_SpeedUpTag.color = new Color(1, 1, 1, 0.5f);
            // The tag starts at half alpha, then fades between that and 0.2 over one second, back
            // and forth with no end.
            m_SpeedUpTag.DOFade(0.2f, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);


            //开启事件监听
            RegisterEvent<EventID>(EventID.OnSimulationBegin, UpdateForceFinishSimulationButton);
            RegisterEvent<EventID>(EventID.OnSimulationEnd, UpdateForceFinishSimulationButton);
            RegisterEvent<EventID>(EventID.OnSimulationSpeedChange, UpdateSpeedUpTagState);



            RegisterEvent<EventID>(EventID.OnBlockMoveDown, OnBlockMoveDown);
            RegisterEvent<EventID>(EventID.OnLevelScoreUpdate, OnLevelScoreUpdate);
            RegisterEvent<EventID>(EventID.OnLevelInnerStateChange, UpdateControlUIState);
            RegisterEvent<EventID>(EventID.OnLevelClean, OnLevelClean);
            RegisterEvent<EventID>(EventID.OnUseFlash, OnUseFlash);
            m_WarningRoot.GetComponent<CanvasGroup>().DOFade(0.2f, 1).SetLoops(-1, LoopType.Yoyo);
            Anim.PlayFadeOutEffect(m_FlashImage.transform, 0.4f);

            m_FlashImageRoot.SetActive(false);
            m_FlashImage.SetActive(false);

            //开启横幅
            AdsMgr.S.ShowBannerAd(AdDefine.AD_PLACEMENT_MAIM_BANNER, AdSize.Banner, AdPosition.Top);
            // For the endless level the play timer restarts: its start is the time since the scene
            // loaded and its accumulated time is zero.
            if (LevelControl.S.currentLevelID == Define.LEVEL_ENDLESS_ID)
            {
                LevelControl.S.PlayLastTime = Time.timeSinceLevelLoad;
                LevelControl.S.PlayTime = 0;
            }
                
        }

        protected override void OnClose()
        {
            AdsMgr.S.HideBannerAd(AdDefine.AD_PLACEMENT_MAIM_BANNER);

        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            UIMgr.S.OpenPanel(UIID.PausePanel);

            return Ixberex.BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        protected void OnUseFlash(int key, params object[] args)
        {
            // The flash layer turns on only the first time; later uses while it is active change
            // nothing.
            if (!m_FlashImageRoot.activeSelf)
            {
                m_FlashImageRoot.SetActive(true);
                m_FlashImage.SetActive(true);
            }
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // The layout must be chosen before the updates below, because UpdateLevelModeUI reads
            // m_UIMode. The 0 arguments take the place of the event key these handlers normally
            // receive.
            SelectUIMode();

            UpdateLevelModeUI();
            UpdateForceFinishSimulationButton(0);
            UpdateControlUIState(0);
            UpdateSpeedUpTagState(0);

            UpdateHighScoreUI();

            OnLevelScoreUpdate(0);




        }

        protected void OnLevelClean(int key, params object[] args)
        {
            CloseSelfPanel();
        }

        protected void SelectUIMode()
        {
            int levelID = LevelControl.S.currentLevelID;
            if (levelID <= 0)
            {
                m_UIMode = UIMode.None;
            }
            else
            {
                TDLevel levelData = TDLevelTable.GetData(levelID);
                // Levels flagged designLevel use the star-progress layout; other positive IDs use
                // the endless layout.
                if (levelData.designLevel)
                {
                    m_UIMode = UIMode.Level;
                    m_EndlessModeRoot.SetActive(false);
                    m_LevelModeRoot.SetActive(true);
                }
                else
                {
                    m_UIMode = UIMode.Endless;
                    m_EndlessModeRoot.SetActive(true);
                    m_LevelModeRoot.SetActive(false);
                }
            }
        }


        protected void OnClickFinishSimulationButton()
        {
            LevelControl.S.ballControl.ForceFinishSimulation();
        }

        protected void UpdateLevelModeUI()
        {
            // Repeats the root toggling of SelectUIMode for the chosen mode; for None neither root
            // changes.
            switch (m_UIMode)
            {
                case UIMode.Endless:
                    m_EndlessModeRoot.SetActive(true);
                    m_LevelModeRoot.SetActive(false);
                    break;
                case UIMode.Level:
                    m_EndlessModeRoot.SetActive(false);
                    m_LevelModeRoot.SetActive(true);
                    break;
            }
        }

        protected void UpdateHighScoreUI()
        {
            string score = GameMgr.S.databaseModule.highScore.value.ToString();
            for (int i = 0; i < m_HighScoreLabel.Length; i++)
            {
                m_HighScoreLabel[i].text = score;
            }
        }

        protected void OnLevelScoreUpdate(int key, params object[] args)
        {
            int score = LevelControl.S.levelScore;
            GameMgr.S.databaseModule.highScore.value = score;
            for (int i = 0; i < m_ScoreLabel.Length; i++)
            {
                m_ScoreLabel[i].text = score.ToString();
            }

            // Star progress is computed only when the loaded level info has a nonzero ID, yet the
            // thresholds are read for currentLevelID.
            if (LevelControl.S.levelModel.levelInfo.levelID != 0)
            {
                int[] scoreArr = { TDLevelTable.GetData(LevelControl.S.currentLevelID).score1, TDLevelTable.GetData(LevelControl.S.currentLevelID).score2, TDLevelTable.GetData(LevelControl.S.currentLevelID).score3 };
                float[] starArr = { 0.1f, 0.8f, 1f };
                int n = LevelControl.S.CalcStarNum();
                n = Mathf.Min(2, n);
                float reachedProgress = 0;
                float reachedScore = 0;
                for (int i = 0; i < n; i++)
                {
                    reachedProgress += starArr[i];
                    reachedScore += scoreArr[i];
                }
                // Each threshold is treated as the width of one segment, and the segments' shares
                // of the bar are 0.1, 0.8 and 1. Take thresholds 100, 200 and 300, a score of 150
                // and a star count of 1: the bar is 0.1 + (150 - 100) / 200 * 0.8 = 0.3. Capping n
                // at 2 keeps scoreArr[n] within the three entries.
                float progress = reachedProgress + (score - reachedScore) / scoreArr[n] * starArr[n];
                m_ScorePregress.fillAmount = progress;

                RefeshStar(LevelControl.S.CalcStarNum());
            }


        }

        private void RefeshStar(int star)
        {
            // A star animates only while its image is still black. The tween moves the color
            // toward white, so later score updates at the same star count do not restart it.
            if (star > 0 && m_StarImage[star - 1].color == Color.black)
            {
                float startScale = 2.4f;
                float time = 0.3f;
                // The star pops in from 2.4 times its size while spinning two full turns and
                // turning white, all over 0.3 seconds.
                m_StarImage[star - 1].transform.localScale = new Vector3(startScale, startScale, startScale);
                m_StarImage[star - 1].transform.DOScale(1, time);
                m_StarImage[star - 1].transform.DOLocalRotate(new Vector3(0, 0, 720), time);
                m_StarImage[star - 1].DOColor(ColorUtils.HexToColor("FFFFFF"), time);
            }
        }


        protected void UpdateForceFinishSimulationButton(int key, params object[] args)
        {
            m_FinishSimulationButton.gameObject.SetActive(LevelControl.S.ballControl.isSimulationing);
        }

        protected void UpdateSpeedUpTagState(int key, params object[] args)
        {
            // The tag shows whenever the speed scale is above 1; the comparison skips SetActive
            // when nothing changed.
            bool activeState = LevelControl.S.speedScale > 1;
            if (m_SpeedUpTag.gameObject.activeSelf != activeState)
            {
                m_SpeedUpTag.gameObject.SetActive(activeState);
            }
        }

        protected void OnClickPauseButton()
        {
            UIMgr.S.OpenPanel(UIID.PausePanel);
        }

        protected void OnBlockMoveDown(int key, params object[] args)
        {
            bool isDanger = LevelControl.S.blockControl.blockInfoHandler.CheckDanger();

            // The warning sound plays on each change of danger state, on or off, not on every
            // block move.
            if (m_WarningRoot.activeSelf != isDanger)
            {
                m_WarningRoot.SetActive(isDanger);
                AudioMgr.S.PlaySound("warning");
            }
        }

        protected void UpdateControlUIState(int key, params object[] args)
        {
            BallControl ballControl = LevelControl.S.ballControl;
            // Controls show only while the level runs and the ball control accepts input.
            m_ControlRoot.SetActive(ballControl.isLevelRunning && ballControl.controllAble);
        }
    }
}
