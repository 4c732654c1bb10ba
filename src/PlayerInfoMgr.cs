/*
 * Static access point to the single PlayerInfo record for diamonds and level stars. Its
 * constructor loads saved data, applies first-run defaults and then enables auto-save. The static
 * methods read the inherited m_Data, so they depend on that constructor having run.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class PlayerInfoMgr : DataClassHandler<PlayerInfo>
    {
        public const int DIAMOND_ID = 1;
        public const int FLUSH_ID=1001;
        public const int ADDBALL_ID=1002;
        public PlayerInfoMgr()
        {
            Load();
            CheckFirstInit();
            EnableAutoSave();
        }

        public static EventSystem itemEventSystem = new EventSystem();
        public static DataDirtyRecorder dataDirtyRecorder = new DataDirtyRecorder();

        public static void AddDiamondCount(int count)
        {
            m_Data.AddItemCount(DIAMOND_ID, count);

            TSingleton<EventSystem>.S.Send(EventID.OnDiamondCountUpdate);
        }

        // 获得钻石数量
        public static int GetDiamondCount()
        {
            return m_Data.GetItemCount(DIAMOND_ID);
        }

        public static int GetLevetStarCount(int level)
        {
            // Stars read for a level are capped at 3.
            int star = Mathf.Min(3, m_Data.GetLevelStarCount(level));
            return star;
        }

        public static void SetLevelStarCount(int level, int star)
        {
            int origin = GetLevetStarCount(level);
            // A level's record only ever rises. For example, a stored 1 with star 3 adds 2, while
            // star 0 adds nothing.
            int newCount = Mathf.Max(star, origin);

            if (origin != newCount)
            {
                m_Data.AddLevelStar(level, newCount - origin);
            }
        }

        public static int GetTotalStarCount()
        {
            int count = 0;
            for (int i = 0; i < TDLevelTable.dataList.Count; i++)
            {
                // Levels are numbered from 1, with one level per row of the level table.
                count += GetLevetStarCount(i + 1);
            }
            return count;
        }

        protected void CheckFirstInit()
        {
            // A ball ID of 0 marks a first run: the first ball in the ball table is selected and
            // 50 diamonds are granted.
            if (m_Data.GetBallID() == 0)
            {
                m_Data.SetBallID(TDBallTable.dataList[0].id);
                AddDiamondCount(50);
            }
        }

    }
}
