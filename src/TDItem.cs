/*
 * Holds one item row, an int id, a sprite name and a price, filled from a DataStreamReader.
 * ReadRow sends each field of the current row to a member, choosing it through the column-to-slot
 * array built from GetFieldHeadIndex.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDItem
    {
        private string m_SpriteName;

        private EInt m_Id = 0;

        private EInt m_Price = 0;

        public TDItem()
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

        public string spriteName
        {
            get
            {
                return m_SpriteName;
            }
        }

        public int price
        {
            get
            {
                return m_Price;
            }
        }


        /// <summary>
        /// Reads until MoreFieldOnRow returns -1. If the columns were ordered Price, Id,
        /// SpriteName, filedIndex is [2, 0, 1], so the first field is read as an int into m_Price.
        /// A column the file lacks leaves its member unassigned.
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
                        m_SpriteName = dataR.ReadString();
                        break;
                    case 2:
                        m_Price = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Slots 0 to 2 must match ReadRow's cases.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "SpriteName",1
                    },

                    {
                        "Price",2
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
