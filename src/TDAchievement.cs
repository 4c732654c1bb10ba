using System.Collections.Generic;
using UnityEngine;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// One achievement: its type (a TDAchievementType id), the language key of its name, the
    /// condition its process checks (for Share2SocialProcess the share count) and its reward.
    /// state starts as TRACKING and is kept in PlayerPrefs once it changes, so a completed or
    /// claimed achievement stays so after a restart.
    /// </summary>
    public class TDAchievement
    {
        private string m_Name;

        private EInt m_Id = 0;

        private EInt m_TypeID = 0;

        private EInt m_Condition1 = 0;

        private EInt m_RewardItem = 0;

        private EInt m_RewardNum = 0;

        public TDAchievement()
        {

        }

        private const string STATE_KEY_PREFIX = "Achievement_State_";

        private AchievementState m_State = AchievementState.TRACKING;

        /// <summary>
        /// TDAchievementTable.Parse calls this after each row is added: the state comes back from
        /// PlayerPrefs, TRACKING when it was never changed.
        /// </summary>
        public void Reset()
        {
            m_State = ( AchievementState )PlayerPrefs.GetInt( STATE_KEY_PREFIX + id, ( int )AchievementState.TRACKING );
        }

        public int id
        {
            get
            {
                return m_Id;
            }
        }

        public int typeID
        {
            get
            {
                return m_TypeID;
            }
        }

        public int condition1
        {
            get
            {
                return m_Condition1;
            }
        }

        public int rewardItem
        {
            get
            {
                return m_RewardItem;
            }
        }

        public int rewardNum
        {
            get
            {
                return m_RewardNum;
            }
        }

        /// <summary>
        /// Setting it also saves it in PlayerPrefs.
        /// </summary>
        public AchievementState state
        {
            get
            {
                return m_State;
            }
            set
            {
                m_State = value;
                PlayerPrefs.SetInt( STATE_KEY_PREFIX + id, ( int )value );
            }
        }

        /// <summary>
        /// The position within its type's list, set by TDAchievementType.AddAchievements; not kept,
        /// since nothing reads it.
        /// </summary>
        public int groupIndex
        {
            set
            {
            }
        }

        /// <summary>
        /// The name in the language table; the Name key itself when the table has no text for it.
        /// </summary>
        public string GetName()
        {
            string text = TDLanguageTable.Get( m_Name );
            if( string.IsNullOrEmpty( text ) )
            {
                return m_Name;
            }
            return text;
        }


        /// <summary>
        /// Reads fields until MoreFieldOnRow returns -1. filedIndex turns the column position
        /// nToken into a case number from GetFieldHeadIndex; other numbers assign nothing.
        /// </summary>
        public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
        {
            int nToken = 0;
    
            while((nToken = dataR.MoreFieldOnRow()) != -1)
            {
                switch(filedIndex[nToken]) 
                {
                    case 0:
                        m_Id = dataR.ReadInt();
                        break;
                    case 1:
                        m_TypeID = dataR.ReadInt();
                        break;
                    case 2:
                        m_Name = dataR.ReadString();
                        break;
                    case 3:
                        m_Condition1 = dataR.ReadInt();
                        break;
                    case 4:
                        m_RewardItem = dataR.ReadInt();
                        break;
                    case 5:
                        m_RewardNum = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Maps header names to the case numbers in ReadRow. A key or number changed here must be
        /// changed there too, or that column is never stored.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "TypeID",1
                    },

                    {
                        "Name",2
                    },

                    {
                        "Condition1",3
                    },

                    {
                        "RewardItem",4
                    },

                    {
                        "RewardNum",5
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
