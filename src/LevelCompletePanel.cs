/*
 * Level-complete screen. On UI setup it reads the finished level's stars and score from
 * LevelControl, adds the score to TotalScore and grants score/100 diamonds. It also animates the
 * stars, shows the wheel button for two or more stars, and shows the double button only when the
 * reward ad is ready. On open it starts a looping pulse on the wheel button, saves the stars and
 * sets maxLevel, and the level stays paused while the panel is open. Next and close both end the
 * current level: next opens the following level, and close returns home. The double path grants
 * the same diamonds a second time after a rewarded ad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Ixberex;

namespace SydaTia.Game
{
    public class LevelCompletePanel : AbstractPanel
    {
        [SerializeField]
        private Button m_CloseButton;

        [SerializeField]
        private Button m_NextButton;

        [SerializeField]
        private Button m_DoubleButton;

        [SerializeField]
        private Button m_WheelButton;

        [SerializeField]
        private Text m_RewardDiamondLabel;

        [SerializeField]
        private Button m_AddDiamondButton;

        [SerializeField]
        private Text m_LevelLabel;

        [SerializeField]
        private Text m_DiamondCountLabel;

        /// <summary>
        /// Computed at UI setup. It drives the wheel button's visibility and the star animation,
        /// and it is saved in OnPanelOpen.
        /// </summary>
        private int m_StarNum;

        private int m_CurrentLevel;

        /// <summary>
        /// Kept so OnShowADDouble can grant the same amount again.
        /// </summary>
        private int m_RewardDiamodNum;

        /// <summary>
        /// The looping wheel pulse. It is killed before being rebuilt and on close, so loops never
        /// stack.
        /// </summary>
        private Sequence m_WheelSequence;

        [SerializeField]
        private Image[] m_Stars;

        protected override void OnUIInit()
        {
            m_CloseButton.onClick.AddListener(OnClickClose);
            m_NextButton.onClick.AddListener(OnClickNext);
            m_DoubleButton.onClick.AddListener(OnClickDouble);
            m_AddDiamondButton.onClick.AddListener(OnClickAddDiamond);
            m_WheelButton.onClick.AddListener(OnClickWheel);

            m_DiamondCountLabel.text = PlayerInfoMgr.GetDiamondCount().ToString();
            m_LevelLabel.text = "STAGE-" + TMonoSingleton<LevelControl>.S.currentLevelID;

            m_StarNum = TMonoSingleton<LevelControl>.S.CalcStarNum();
            TMonoSingleton<AudioMgr>.S.PlaySound("success");

            // Adds to the running total each time UI setup runs.
            GameMgr.S.databaseModule.TotalScore += TMonoSingleton<LevelControl>.S.levelScore;

            // One star hides the wheel button; two or three show it.
            m_WheelButton.gameObject.SetActive(m_StarNum >= 2);

            RefeshStar(m_StarNum);

            // Integer division drops the remainder: a score of 250 gives 2 diamonds and 99 gives
            // 0.
            m_RewardDiamodNum = TMonoSingleton<LevelControl>.S.levelScore / 100;
            m_RewardDiamondLabel.text = string.Format("x {0}", m_RewardDiamodNum);
            PlayerInfoMgr.AddDiamondCount(m_RewardDiamodNum);

            // Checks the interface's isAdReady property with no network argument, unlike
            // HomePanel's CheckIsAdReady("facebook").
            if (!TSingleton<AdsMgr>.S.GetAdInterface("Reward0").isAdReady)
            {
                m_DoubleButton.enabled = false;
                m_DoubleButton.gameObject.SetActive(false);
                // Moves Next to x = 0 and keeps its y and z, so it takes the centre when the
                // double button is hidden.
                m_NextButton.transform.localPosition = new Vector3(0, m_NextButton.transform.localPosition.y, m_NextButton.transform.localPosition.z);
            }
            else
            {
                m_DoubleButton.enabled=true;
                m_DoubleButton.gameObject.SetActive(true);
                // While doubling is on offer, Next reads COLLECT; OnShowADDouble later restores
                // NEXT.
                m_NextButton.transform.Find("Text").GetComponent<Text>().text = "COLLECT";
            }

        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (m_WheelSequence != null)
            {
                m_WheelSequence.Kill();
            }
            // After a 1.2 s delay the wheel button scales to 1.2 in 0.2 s and back to 1 in 0.2 s,
            // looping without end. SetUpdate(true) runs the sequence on unscaled time, so it keeps
            // moving while the level is paused.
            m_WheelSequence = DOTween.Sequence().SetDelay(1.2f).Append(this.m_WheelButton.transform.DOScale(1.2f, 0.2f)).Append(this.m_WheelButton.transform.DOScale(1f, 0.2f)).SetUpdate(true).SetLoops(-1).Play();
            OpenDependPanel(EngineUI.MaskPanel);
            // maxLevel is raised to currentLevelID + 1; a lower value is ignored, so a replayed
            // earlier level relocks nothing.
            PlayerInfoMgr.SetLevelStarCount(TMonoSingleton<LevelControl>.S.currentLevelID, m_StarNum);

            // Finishing level 4 sets maxLevel to 5, which LevelCell uses to unlock cells up to 5
            // and highlight cell 5.
            GameMgr.S.databaseModule.maxLevel.value = TMonoSingleton<LevelControl>.S.currentLevelID +1;
        }

        protected override void OnOpen()
        {
            // The matching resume comes from OnClickClose or ToNextlevel.
            GameplayMgr.S.PauseLevel();
        }

        protected override void OnClose()
        {
            m_WheelSequence.Kill();
        }


        /// <summary>
        /// Each earned star starts black at 2.4x scale and, over 0.3 s, shrinks to 1x, turns white
        /// and spins 1080 degrees. Star i waits i*0.2 s, so three stars start at 0, 0.2 and 0.4 s.
        /// m_Stars needs at least starNum entries.
        /// </summary>
        private void RefeshStar(int starNum)
        {
            m_StarNum = starNum;
            float time = 0.3f;

            for(int i =0;i< m_StarNum; i++)
            {
                m_Stars[i].sprite = FindSprite("ui-finish-bigstar-y", true);
                m_Stars[i].transform.localScale = Vector3.one* 2.4f;
                m_Stars[i].color=Color.black;

                m_Stars[i].transform.DOScale(Vector3.one, time).SetUpdate(true).SetDelay(i*0.2f);
                m_Stars[i].transform.DORotate(new Vector3(0, 0, 1080), time ,RotateMode.FastBeyond360).SetUpdate(true).SetDelay(i * 0.2f);
                // The loop variable is copied because the completion callback runs after the loop
                // has moved on.
                int index = i;
                m_Stars[i].DOColor(Color.white ,time).SetUpdate(true).SetDelay(i * 0.2f).OnComplete(()=> {
                    TMonoSingleton<EffectControl>.S.PlaySuccessEffect(m_Stars[index].transform.position);
                    TMonoSingleton<AudioMgr>.S.PlaySound("star");
                });
             }
        }

        private void OnClickWheel()
        {
            // Hides the wheel button so the wheel can be opened only once from this panel.
            this.m_WheelButton.gameObject.SetActive(false);
            UIMgr.S.OpenPanel(UIID.WheelPanel);
        }

        private void OnClickDouble()
        {
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "LevelCompleteDouble");
            AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_LEVELSUCCDOUBLE_REWARD)
                                .SetForceShow(true)
                                .SetOnAdShowResultCallback(OnShowADDouble)
                                .Show(AdDefine.AD_TAG_LEVELCOMPLETE_DOUBLE);
        }

        /// <summary>
        /// Whatever the outcome, the double button is hidden, Next is recentred and relabeled NEXT,
        /// so the offer cannot be taken twice. Only a shown and rewarded ad counts the view and
        /// grants m_RewardDiamodNum again.
        /// </summary>
        private void OnShowADDouble(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.viewAdVideo.value++;
                GameMgr.S.databaseModule.FlushData();
                GameMgr.S.databaseModule.HasShowRate = 0;
                PlayerInfoMgr.AddDiamondCount(m_RewardDiamodNum);
            }
            else
            {
                
            }

            m_DoubleButton.gameObject.SetActive(false);
            m_NextButton.transform.localPosition = new Vector3(0, m_NextButton.transform.localPosition.y, m_NextButton.transform.localPosition.z);
            m_NextButton.transform.Find("Text").GetComponent<Text>().text = "NEXT";
        }

        private void OnClickClose()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");
            // Ends and cleans the level, then resumes it to undo the pause from OnOpen before
            // going home.
            GameplayMgr.S.ForceOverLevel();
            GameplayMgr.S.CleanLevel();
            GameplayMgr.S.ResumeLevel();
            CloseSelfPanel();
            UIMgr.S.OpenPanel(UIID.HomePanel);

        }

        private void OnClickNext()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");

            // The resume happens inside ToNextlevel, not here.
            GameplayMgr.S.ForceOverLevel();
            GameplayMgr.S.CleanLevel();
            ToNextlevel();
        }
        private void ToNextFaceBookMode()
        {
            bool isAdReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "LevelComplete_" + isAdReady.ToString());
            int levelID = TMonoSingleton<LevelControl>.S.currentLevelID + 1;
            if (isAdReady)
            {
                
                if (levelID % 3 == 0 && PlayerInfoMgr.GetLevetStarCount(levelID) == 0)
                {
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "LevelCompletePanel");
                    AdDisplayer.Builder().SetPlacementID("ChooseLevelReward").SetOnAdShowResultCallback(OnShowAD).Show("LevelCompletePanelFaceBook");
                }
                else
                {
                    ToNextlevel();
                }
                   
            }
            else
            {
                ToNextlevel();
            }
        }

        private void OnShowAD(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            ToNextlevel();
        }

        private void ToNextlevel()
        {
            // Resumes the level before the panel closes and the next level opens.
            GameplayMgr.S.ResumeLevel();
            CloseSelfPanel();
            // If the table holds 50 levels, finishing ID 49 reopens 49, while finishing ID 10
            // opens 11.
            if ((TDLevelTable.count - 1).Equals(TMonoSingleton<LevelControl>.S.currentLevelID))
            {
                GameplayMgr.S.OpenLevel(TMonoSingleton<LevelControl>.S.currentLevelID);
            }
            else
            {
                GameplayMgr.S.OpenLevel(TMonoSingleton<LevelControl>.S.currentLevelID + 1);
            }
        }

        private void OnClickAddDiamond()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("click");
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.ShopPanel, ShopPanel.ShopMode.DIAMOND);
        }
    }
}
