using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// One day of the weekly sign: the day index 0 to 6 as Id, the reward item, its count and the
    /// sprite name of its icon.
    /// </summary>
    public class TDSign
    {
        private string m_Icon;

        private EInt m_Id = 0;

        private EInt m_RewardItem = 0;

        private EInt m_RewardNum = 0;

        public TDSign()
        {

        }

        public void Reset()
        {

        }

        public int id
        {
            get
            {
                return m_Id;
            }
        }

        public string icon
        {
            get
            {
                return m_Icon;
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
                        m_Icon = dataR.ReadString();
                        break;
                    case 2:
                        m_RewardItem = dataR.ReadInt();
                        break;
                    case 3:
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
                        "Icon",1
                    },

                    {
                        "RewardItem",2
                    },

                    {
                        "RewardNum",3
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
