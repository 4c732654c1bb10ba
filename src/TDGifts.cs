/*
 * Holds one gifts row: an int id, a string reward id, a count, an index and a picture name.
 * ReadRow fills these fields from the current DataStreamReader row. It uses the column-to-slot
 * array that the loader builds from GetFieldHeadIndex.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDGifts
    {
        private string m_RewardID;

        private string m_PicName;

        /// <summary>
        /// Table key; note that rewardID is a separate string value, not this int.
        /// </summary>
        private EInt m_Id = 0;

        private EInt m_Count = 0;

        private EInt m_Index = 0;

        public TDGifts()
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

        public string rewardID
        {
            get
            {
                return m_RewardID;
            }
        }

        public int count
        {
            get
            {
                return m_Count;
            }
        }

        public int index
        {
            get
            {
                return m_Index;
            }
        }

        public string picName
        {
            get
            {
                return m_PicName;
            }
        }


        /// <summary>
        /// Loops until MoreFieldOnRow returns -1, using filedIndex to turn the column position into
        /// a slot. If the file's columns were PicName, Id, the array is [4, 0]: the first field is
        /// read as a string into m_PicName and the second as an int into m_Id. Slots outside 0 to 4
        /// change nothing.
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
                        m_RewardID = dataR.ReadString();
                        break;
                    case 2:
                        m_Count = dataR.ReadInt();
                        break;
                    case 3:
                        m_Index = dataR.ReadInt();
                        break;
                    case 4:
                        m_PicName = dataR.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Keep these five slot numbers aligned with ReadRow's case labels.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "RewardID",1
                    },

                    {
                        "Count",2
                    },

                    {
                        "Index",3
                    },

                    {
                        "PicName",4
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
