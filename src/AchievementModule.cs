/*
 * Owns one achievement process per row of the achievement type table and passes calls out to them.
 * On singleton init it registers process classes with the factory by class name, then builds the
 * process array, leaving a slot null when a row's process name has no creator. StartTrack and
 * CheckHasFinishAbleAchievement loop over that array. ProcessArchevementReward credits a claimed
 * reward to the player's items, and Init subscribes to completion events to show the unlock panel.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class AchievementModule : TSingleton<AchievementModule>
    {
        #region Fields
        protected AbstractAchievementProcess[] m_ProcessList;
        #endregion

        #region InitModule
        public void Init()
        {
            Log.i("Init[AchievementModule]");

            // Init is separate from OnSingletonInit, so the unlock panel only appears for
            // completions raised after Init has been called.
            TSingleton<EventSystem>.S.Register(EngineEventID.OnAchievementComplate, OnArchevementComplate);
        }
        #endregion

        #region OnSingletonInit
        public override void OnSingletonInit()
        {
            InitProcessFactory();

            LoadArchevementProcess();
        }
        #endregion

        #region GetProcessByType
        public AbstractAchievementProcess GetProcessByType(int id)
        {
            // Returns null before the array is built, for an unknown id, or when the matching slot
            // is null.
            if (m_ProcessList == null) return null;

            // Scans from the end, so if two rows shared an id, the later row's process would be
            // returned.
            for (int i = m_ProcessList.Length - 1; i >= 0; i--)
            {
                if (m_ProcessList[i] != null
                    && m_ProcessList[i].achievementTypeID == id)
                {
                    return m_ProcessList[i];
                }
            }

            return null;
        }
        #endregion

        #region StartTrack
        public void StartTrack()
        {
            // Assumes OnSingletonInit has built m_ProcessList; null slots from unknown process
            // names are skipped.
            for (int i = 0; i < m_ProcessList.Length; i++)
            {
                if (m_ProcessList[i] != null)
                {
                    m_ProcessList[i].StartTrack();
                }
            }
        }
        #endregion

        #region CheckHasFinishAbleAchievement
        public bool CheckHasFinishAbleAchievement()
        {
            // True as soon as any type's first unclaimed achievement is ready to claim; null slots are skipped.
            for (int i = 0; i < m_ProcessList.Length; i++)
            {
                if (m_ProcessList[i] != null && m_ProcessList[i].CheckHasFinishAbleAchievement())
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region ProcessArchevementReward
        public void ProcessArchevementReward(TDAchievement data)
        {
            // Adds rewardNum of rewardItem to the player's items; the process calls this before it
            // marks the entry FINISH.
            DataClassHandler<PlayerInfo>.data.AddItemCount(data.rewardItem, data.rewardNum);
        }
        #endregion

        #region InitProcessFactory
        protected void InitProcessFactory()
        {
            // A process class must be registered here before LoadArchevementProcess runs, or its
            // table rows get a null slot.
            RegisterProcess(typeof(Share2SocialProcess));
        }
        #endregion

        #region LoadArchevementProcess
        protected void LoadArchevementProcess()
        {
            var achievementTypeCount = TDAchievementTypeTable.count;
            // The array is sized to the table, so slot i always matches table row i even when a
            // row is skipped.
            m_ProcessList = new AbstractAchievementProcess[achievementTypeCount];
            for (int i = 0; i < achievementTypeCount; i++)
            {
                var process = TSingleton<AchievementProcessFactory>.S.Create(TDAchievementTypeTable.dataList[i].process);
                if (process == null)
                {
                    Log.w("Not Find Achievement Process:" + TDAchievementTypeTable.dataList[i].process);
                    continue;
                }

                m_ProcessList[i] = process;
                // SetData follows creation so that the process holds its achievement list before
                // StartTrack reaches it.
                process.SetData(TDAchievementTypeTable.dataList[i]);
            }
        }
        #endregion

        #region RegisterProcess
        public void RegisterProcess(System.Type type)
        {
            // Only classes with a public parameterless constructor are registered; any other class
            // returns here silently.
            System.Type[] types = new System.Type[0];
            var constructor = type.GetConstructor(types);
            if (constructor == null) return;

            // Keyed by the short class name, which must match the process column in the type
            // table.
            TSingleton<AchievementProcessFactory>.S.RegisterCreator(type.Name, () =>
            {
                // The cast yields null for a type that is not an AbstractAchievementProcess, and
                // Create then returns that null.
                return constructor.Invoke(null) as AbstractAchievementProcess;
            });
        }
        #endregion

        #region OnArchevementComplate
        void OnArchevementComplate(int key, params object[] args)
        {
            // args[0] is the TDAchievement sent by CheckAllAchievements when the entry became
            // COMPLATE.
            var data = args[0] as TDAchievement;
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.AchievementUnlockPanel, TDLanguageTable.GetFormat("GetAchieveTips", data.GetName()));
        }
        #endregion
    }
}
