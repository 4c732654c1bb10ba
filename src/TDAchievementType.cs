/*
 * One row of an achievement-type table, read field by field from a data stream, together with the
 * achievements grouped under it. Achievements are kept in the order they are added, and each one
 * receives its position in the group as groupIndex.
 */
using System.Collections.Generic;

using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class TDAchievementType
    {
        //--------------------------------------------------------------------------------

        public int id { get { return m_Id; } }

        public string process { get { return m_Process; } }

        //--------------------------------------------------------------------------------

        private EInt m_Id = 0;
        private List<TDAchievement> m_Achievements = null;

        private string m_Process;

        //--------------------------------------------------------------------------------

        public void Reset()
        {
            m_Achievements = null;
        }

        public void AddAchievements(TDAchievement data)
        {
            // The list is created lazily, so GetAchievements returns null before the first add and
            // after Reset.
            if( m_Achievements == null )
            {
                m_Achievements = new List<TDAchievement>( );
            }

            // The index is taken before the add, so the first achievement gets 0 and the second
            // gets 1.
            data.groupIndex = m_Achievements.Count;
            m_Achievements.Add(data);
        }

        public List<TDAchievement> GetAchievements()
        {
            return m_Achievements;
        }

        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int indexer = 0;
            // MoreFieldOnRow gives the next column position, or -1 at the end of the row.
            // filedIndex maps that position to a field code from GetFieldHeadIndex, so columns may
            // come in any order. Codes other than 0 and 1 read nothing here.
            while ((indexer = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[indexer])
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_Process = (dataR.ReadString());
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // The header names map to the codes used in ReadRow's switch, so the two must be
            // changed together.
            Dictionary<string, int> headerDict = new Dictionary<string, int>(2);

            headerDict.Add("Id", 0);
            headerDict.Add("Process", 1);

            return headerDict;
        }
    }
}
