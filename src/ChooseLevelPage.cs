/*
 * Shows the level-selection grid. Cells are filled on demand through OnCellRenderer. Clicking an
 * unlocked cell closes the page, logs the level start and opens that level through StartLevel, and
 * clicking a locked cell opens the unlock panel. The grid size comes from the level table when the
 * page opens, and a home-level refresh event closes and reopens the home panel. On the reward-ad
 * path the level number travels as the ad's reward ID, so OnShowAD can parse it back and start the
 * same level.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

using Ixberex;

namespace SydaTia.Game
{
    public class ChooseLevelPage : AbstractPage
    {
        [SerializeField]
        private UGridListView m_ListView;

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
            // Screens wider than 1000 pixels get at most 4 rows; narrower ones keep the serialized
            // value.
            if (Screen.width > 1000)
            {

                m_ListView.m_MaxRow = 4;
            }

            TSingleton<EventSystem>.S.Register(EventID.OnHomeLevelRefesh, OnHomeLevelRefesh);
        }

        /// <summary>
        /// The cell count is one fewer than the table rows. With 31 rows the grid gets 30 cells,
        /// indices 0 to 29, which OnCellRenderer shows as levels 1 to 30.
        /// </summary>
        protected override void OnOpen()
        {
            //关卡数量
            m_ListView.SetDataCount(TDLevelTable.dataList.Count - 1);
        }

        protected override void OnClose()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnHomeLevelRefesh, OnHomeLevelRefesh);
        }

        private void OnHomeLevelRefesh(int key, params object[] args)
        {
            UIMgr.S.ClosePanelAsUIID(UIID.HomePanel);
            UIMgr.S.OpenPanel(UIID.HomePanel);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            LevelCell cell = root.GetComponent<LevelCell>();
            // Cell indices start at 0 while levels start at 1, so index 0 renders level 1.
            cell.SetData(index + 1);

            // Clearing before adding leaves a cell that is rendered again with a single click
            // handler, so one click cannot start a level several times.
            root.GetComponent<Button>().onClick.RemoveAllListeners();
            root.GetComponent<Button>().onClick.AddListener(() =>
            {
                if (!cell.IsLocked)
                {
                    AudioMgr.S.PlaySound("click");
                    int level = cell.ShowLevel;
                    StartLevel(level);
                }
                else
                {
                    UIMgr.S.OpenPanel(UIID.UnLockLevelPanel);
                }
            });
        }

        private void LevelCellFaceBookMode(int level)
        {

            bool isReady = TSingleton<AdsMgr>.S.GetAdInterface("Reward0").CheckIsAdReady("facebook");
            TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(AdDefine.DATA_CHECK_FACE_ISREADY, "ChooseLevelCell" + level + isReady);
            if (isReady)
            {
                // Only a level that is a multiple of 3 and has no stars yet goes through the
                // reward ad. Level 6 with 0 stars shows the ad; level 7, or level 6 with stars,
                // starts at once.
                if (level % 3 == 0 && PlayerInfoMgr.GetLevetStarCount(level) == 0)
                {
                    TMonoSingleton<DataAnalysisMgr>.S.CustomEvent(DataAnalysisDefine.SHOW_REWARD_VIDEO, "ChooseLevelCell");
                    AdDisplayer.Builder()
                       .SetPlacementID("ChooseLevelReward")
                       .SetOnAdShowResultCallback(OnShowAD)
                       .SetRewardID(level.ToString())
                       .Show("ChooseLevelCell");
                }
                else
                {
                    StartLevel(level);
                }
            }
            else
            {
                StartLevel(level);
            }
        }

        private void OnShowADUnlockLevl(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            if (isShowSuccess && isRewardSuccess)
            {
                GameMgr.S.databaseModule.maxLevel.value += 5;
            }
            else
            {

            }
        }

        private void OnShowAD(bool isShowSuccess, bool isRewardSuccess, string rewardID)
        {
            // The level comes back from the reward ID set before the ad and starts whatever the
            // show and reward flags are.
            StartLevel(Int32.Parse(rewardID));
        }


        private void StartLevel(int level)
        {
            CloseSelfPanel();
            TMonoSingleton<DataAnalysisMgr>.S.LevelBegin(level.ToString());
            GameplayMgr.S.OpenLevel(level);
        }
    }
}
