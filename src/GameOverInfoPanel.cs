/*
 * Shows the end-of-level result and handles two score-milestone diamond rewards. On open it places
 * itself over the shared base panel with its own close handler and fills the score labels. It then
 * adds the level score to the persistent total and enables each reward whose milestone is reached
 * and not yet claimed. Retry restarts the same level or endless mode; close ends the level and
 * returns home.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class GameOverInfoPanel : AbstractPanel
    {
        [SerializeField]
        protected Text m_HighScoreLabel;

        [SerializeField]
        protected Text m_ScoreLabel;

        [SerializeField]
        protected Button m_RetryButton;
        
        [SerializeField]
        protected Image m_HighScoreIcon;

        [SerializeField]
        protected Image m_GetScoreImage;
        
        [SerializeField]
        protected Button[] m_RewardDiamonds;

        #region Panel Life Cycle
        protected override void OnUIInit()
        {
            m_RetryButton.onClick.AddListener(OnClickRetryButton);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            System.Action closeCB = OnClickCloseButton;
            
            OpenDependPanel(UIID.GameOverBasePanel, -1, closeCB);
            UpdateUI();
            TMonoSingleton<AudioMgr>.S.PlaySound("failure");
        }
        #endregion

        #region Private Methods
        protected void UpdateUI()
        {
            m_HighScoreLabel.text = GameMgr.S.databaseModule.highScore.value.ToString();
            m_ScoreLabel.text = TMonoSingleton<LevelControl>.S.levelScore.ToString();

            // The persistent total accumulates across levels and is what the progress bar and
            // reward thresholds read.
            GameMgr.S.databaseModule.TotalScore += TMonoSingleton<LevelControl>.S.levelScore;

            CalcGetScore();

            for (int i = 0; i < m_RewardDiamonds.Length; i++)
            {
                int index = i;
                // Listeners are removed first because this runs on every open; otherwise one click
                // would pay out several times.
                m_RewardDiamonds[i].onClick.RemoveAllListeners();
                m_RewardDiamonds[i].onClick.AddListener(() =>
                {
                    // The payout is read from the button's child text label, so that label must
                    // hold a plain integer.
                    int diamondAmount = int.Parse(m_RewardDiamonds[index].transform.Find("Text").GetComponent<Text>().text);
                    PlayerInfoMgr.AddDiamondCount(diamondAmount);
                    DataClassHandler<PlayerInfo>.Save(false);
               
                    // Claiming the first reward sets its flag to 1, so it stays disabled. Claiming
                    // the second subtracts one full bar from the total and resets both flags to
                    // -1, so the bar and both milestones start over.
                    if (index == 0)
                    {
                        GameMgr.S.databaseModule.HasGetDiamond1 = 1;
                    }
                    else
                    {
                        GameMgr.S.databaseModule.TotalScore -= Define.TOTAl_SCORE_BAR;
                        GameMgr.S.databaseModule.HasGetDiamond1 = -1;
                        GameMgr.S.databaseModule.HasGetDiamond2 = -1;
                    }
                    EnableButton(m_RewardDiamonds[index], false);
                });
            }
        }

        protected void OnClickRetryButton()
        {
            // The level is ended and cleared before a new one opens, and the level data is read
            // after cleanup to choose endless mode or the same level ID.
            CloseSelfPanel();
            GameplayMgr.S.OverLevel();
            GameplayMgr.S.CleanLevel();
            if (TMonoSingleton<LevelControl>.S.levelData.id == Define.LEVEL_ENDLESS_ID)
            {
                GameplayMgr.S.OpenEndlessLevel();
            }
            else
            {
                GameplayMgr.S.OpenLevel(TMonoSingleton<LevelControl>.S.currentLevelID);
            }
        }

        protected void OnClickCloseButton()
        {
            GameplayMgr.S.OverLevel();
            GameplayMgr.S.CleanLevel();
            CloseSelfPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.HomePanel);
        }

        private void CalcGetScore()
        {
            // Milestones sit at half and full fill, and a button is enabled only when its flag is
            // -1. If the bar size were 1000, a total of 600 would give fill 0.6, enabling at most
            // the first reward. Image clamps fillAmount to 0..1, so totals above one bar read as
            // full.
            m_GetScoreImage.fillAmount = GameMgr.S.databaseModule.TotalScore / (float)Define.TOTAl_SCORE_BAR;
            float[] values = new float[] { 0.5f, 1f };
            int[] hasGetState = new int[] { GameMgr.S.databaseModule.HasGetDiamond1, GameMgr.S.databaseModule.HasGetDiamond2 };

            for (int i = 0; i < m_RewardDiamonds.Length; i++)
            {
                if (m_GetScoreImage.fillAmount >= values[i] && hasGetState[i] == -1)
                {
                    EnableButton(m_RewardDiamonds[i], true);
                }
                else
                {
                    EnableButton(m_RewardDiamonds[i], false);
                }
            }
        }

        private void EnableButton(Button button, bool enable)
        {
            // Disabling the Button component stops clicks, and the grey tint marks the button as
            // unavailable.
            button.enabled = enable;
            button.GetComponent<Image>().color = enable ? Color.white : Color.gray;
        }
        #endregion
    }
}
