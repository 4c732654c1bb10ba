/*
 * Watches the level score and shows a tip each time the player passes another user returned by the
 * social module. At level start, the target is the user just beyond the history high score.
 * Whenever the current score goes above the target score, the tip opens for that user and the next
 * user beyond the current score becomes the new target.
 */
using System;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class LevelStateTracker : LevelComponment
    {
        /// <summary>
        /// 历史最高触发器
        /// </summary>
        protected int m_TriggerScore;
        protected UserInfoBase m_TriggerUser;

        public override void OnLevelStart()
        {
            TryStartTrackNextUser(levelControl.historyHighScore);
        }

        public void Tracker()
        {
            TrackerScore();
        }

        protected void TrackerScore()
        {
            int score = levelControl.levelScore;
            if (score > m_TriggerScore)
            {
                ShowBeyondUserTips(m_TriggerUser);
                TryStartTrackNextUser(score);
            }
        }

        protected void TryStartTrackNextUser(int score)
        {
            m_TriggerUser = TSingleton<SocialModule>.S.GetNextUserInfoBeyondScore(score);
            if (m_TriggerUser != null)
            {
                m_TriggerScore = m_TriggerUser.gameSocre;
            }
            else
            {
                // When no user is left to pass, MaxValue stops TrackerScore from ever firing again
                // this level.
                m_TriggerScore = Int32.MaxValue;
            }
        }

        protected void ShowBeyondUserTips(UserInfoBase userInfo)
        {
            if (userInfo == null)
            {
                return;
            }
            TMonoSingleton<UIMgr>.S.OpenTopPanel<UIID>(UIID.BeyondUserTipsPanel, null, userInfo);
        }
    }
}
