/*
 * Tracks one achievement type's ordered list of achievements through their states and hands out
 * their rewards. SetData must run first, because it fills the list that every other method reads.
 * StartTrack installs the subclass's trigger only while some entry is still below COMPLATE, then
 * checks the list in order. Subclasses supply CheckAchievement and the trigger hooks, and their
 * trigger handler calls CheckAllAchievements again. Completing an entry raises
 * OnAchievementComplate; GetAchievementReward pays the reward through AchievementModule and moves
 * the entry to FINISH.
 */
using LitJson;
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class AbstractAchievementProcess : IAchievementProcess
    {
        #region Fields
        /// <summary>
        /// Type row set by SetData; achievementTypeID reads its id, so that property needs SetData
        /// to have run.
        /// </summary>
        protected TDAchievementType m_Data;
        protected List<TDAchievement> m_Achievements;
        #endregion

        public int achievementTypeID
        {
            get { return m_Data.id; }
        }

        #region SetData
        public void SetData(TDAchievementType data)
        {
            m_Data = data;

            // The list comes from the type data, and its order is the order the check loop and
            // GetFirstActiveAchievement walk.
            m_Achievements = m_Data.GetAchievements();
        }
        #endregion
        
        #region StartTrack
        public void StartTrack()
        {
            // When every entry is already COMPLATE or beyond, no trigger is registered and no
            // check runs.
            if (!CheckNeedTrigger()) return;

            LoadTrigger();
            CheckAllAchievements();
        }
        #endregion

        #region GetAchievementReward
        public void GetAchievementReward(TDAchievement data)
        {
            // Only a COMPLATE entry can be claimed; TRACKING or FINISH entries log a warning and
            // change nothing.
            if (data.state != AchievementState.COMPLATE)
            {
                Log.w("Archevement can not get reward.");
                return;
            }

            TSingleton<AchievementModule>.S.ProcessArchevementReward(data);

            // Set after the reward is paid, so a second call for the same entry fails the COMPLATE
            // check above.
            data.state = AchievementState.FINISH;

            TSingleton<EventSystem>.S.Send(EngineEventID.OnAchievementFinish, data);
        }
        #endregion

        #region GetFirstActiveAchievement
        public TDAchievement GetFirstActiveAchievement()
        {
            // Returns the first entry not yet FINISH; when every entry is FINISH it falls back to
            // the last one.
            for (int i = 0; i < m_Achievements.Count; i++)
            {
                if (m_Achievements[i].state < AchievementState.FINISH)
                {
                    return m_Achievements[i];
                }
            }

            return m_Achievements[m_Achievements.Count - 1];
        }
        #endregion

        #region CheckHasFinishAbleAchievement
        public bool CheckHasFinishAbleAchievement()
        {
            var achievement = GetFirstActiveAchievement();
            // Only that first unfinished entry is tested, so it reports true only when the next
            // entry to claim is ready.
            return achievement.state == AchievementState.COMPLATE;
        }
        #endregion

        #region CheckNeedTrigger
        protected bool CheckNeedTrigger()
        {
            for (int i = 0; i < m_Achievements.Count; i++)
            {
                // True while any entry still has its condition to meet, which is what keeps the
                // trigger installed.
                if (m_Achievements[i].state < AchievementState.COMPLATE)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region CheckAllAchievements
        protected void CheckAllAchievements()
        {
            bool needUnloadTrigger = false;

            for (int i = 0; i < m_Achievements.Count; i++)
            {
                // Entries are tested in list order, and the loop stops at the first TRACKING entry
                // whose condition fails, so later tiers wait for earlier ones; COMPLATE and FINISH
                // entries are passed over. Example: if CheckAchievement passes for the first two
                // entries and fails for the third, the first two become COMPLATE and the loop ends
                // at the third.
                if (m_Achievements[i].state == AchievementState.TRACKING)
                {
                    if (CheckAchievement(m_Achievements[i]))
                    {
                        m_Achievements[i].state = AchievementState.COMPLATE;

                        //发送完成事件
                        TSingleton<EventSystem>.S.Send(EngineEventID.OnAchievementComplate, m_Achievements[i]);
                        needUnloadTrigger = true;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            //判断是否还要继续挂机事件
            if (needUnloadTrigger && !CheckNeedTrigger())
            {
                // Reached only when this pass completed something and nothing below COMPLATE
                // remains, so the trigger is removed once tracking has no more work.
                UnLoadTrigger();
            }
        }
        #endregion

        #region CheckAchievement
        /// <summary>
        /// Default never completes anything; subclasses return true when the entry's condition
        /// holds.
        /// </summary>
        protected virtual bool CheckAchievement(TDAchievement data)
        {
            return false;
        }
        #endregion

        #region LoadTrigger
        /// <summary>
        /// Hook for subclasses to subscribe to the event that should rerun CheckAllAchievements;
        /// UnLoadTrigger must undo it.
        /// </summary>
        protected virtual void LoadTrigger()
        {

        }
        #endregion

        #region UnLoadTrigger
        protected virtual void UnLoadTrigger()
        {

        }
        #endregion
    }
}
