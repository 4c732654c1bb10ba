/*
 * Holds one shop row: a string id, a purchase type, and three slots that each carry an icon name,
 * an item id and an item count. ReadRow fills the members from the current DataStreamReader row
 * using the slot array built from GetFieldHeadIndex. GetIconString, GetItemId and GetItemCount let
 * callers reach slots 1 to 3 by a zero-based index instead of by separate properties.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDShop
    {
        /// <summary>
        /// Key of TDShopTable's dictionary; unlike the other tables' ids it is a string, read with
        /// ReadString.
        /// </summary>
        private string m_Id;

        private string m_Icon1;

        private string m_Icon2;

        private string m_Icon3;

        private EInt m_PurchaseType = 0;

        /// <summary>
        /// m_Id1, m_Id2 and m_Id3 pair by number with m_Count1 to m_Count3 and m_Icon1 to m_Icon3,
        /// and the index getters read them together by that number.
        /// </summary>
        private EInt m_Id1 = 0;

        private EInt m_Id2 = 0;

        private EInt m_Id3 = 0;

        private EInt m_Count1 = 0;

        private EInt m_Count2 = 0;

        private EInt m_Count3 = 0;

        public TDShop()
        {

        }

        public void Reset()
        {

        }


        /// <summary>
        /// Zero-based: index 0 returns m_Icon1 and index 2 returns m_Icon3. Any other index, such
        /// as 3 or -1, returns null, the same value an icon column missing from the file leaves.
        /// </summary>
        public string GetIconString( int index )
        {
            switch( index )
            {
                case 0:
                    return m_Icon1;
                case 1:
                    return m_Icon2;
                case 2:
                    return m_Icon3;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Index 0 to 2 selects m_Id1 to m_Id3. Any other index returns -1. For example, a loop
        /// from 0 to TDShopTable.MAX_PACKAGE_COUNT - 1 covers every slot.
        /// </summary>
        public int GetItemId( int index )
        {
            switch( index )
            {
                case 0:
                    return m_Id1;
                case 1:
                    return m_Id2;
                case 2:
                    return m_Id3;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Uses the same 0 to 2 mapping as GetItemId, so one index reads a matching id and count.
        /// An out-of-range index returns -1.
        /// </summary>
        public int GetItemCount( int index )
        {
            switch( index )
            {
                case 0:
                    return m_Count1;
                case 1:
                    return m_Count2;
                case 2:
                    return m_Count3;
                default:
                    return -1;
            }
        }

        public string id
        {
            get
            {
                return m_Id;
            }
        }

        public int purchaseType
        {
            get
            {
                return m_PurchaseType;
            }
        }

        /// <summary>
        /// icon1, icon2 and icon3 return the same members as GetIconString(0), (1) and (2).
        /// </summary>
        public string icon1
        {
            get
            {
                return m_Icon1;
            }
        }

        public string icon2
        {
            get
            {
                return m_Icon2;
            }
        }

        public string icon3
        {
            get
            {
                return m_Icon3;
            }
        }

        public int id1
        {
            get
            {
                return m_Id1;
            }
        }

        public int id2
        {
            get
            {
                return m_Id2;
            }
        }

        public int id3
        {
            get
            {
                return m_Id3;
            }
        }

        public int count1
        {
            get
            {
                return m_Count1;
            }
        }

        public int count2
        {
            get
            {
                return m_Count2;
            }
        }

        public int count3
        {
            get
            {
                return m_Count3;
            }
        }


        /// <summary>
        /// Reads until MoreFieldOnRow returns -1, mapping each column position through filedIndex.
        /// Slots 0 and 2 to 4 read strings, and slots 1 and 5 to 10 read ints. For columns ordered
        /// Id, Count2, Icon1, filedIndex is [0, 9, 2], so the second field goes to m_Count2. Slots
        /// outside 0 to 10 change nothing.
        /// </summary>
        public void ReadRow(Ixberex.DataStreamReader dataR, int[] filedIndex)
        {
            int nToken = 0;
    
            while((nToken = dataR.MoreFieldOnRow()) != -1)
            {
                switch(filedIndex[nToken]) 
                {
                    case 0:
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_PurchaseType = dataR.ReadInt();
                        break;
                    case 2:
                        m_Icon1 = dataR.ReadString();
                        break;
                    case 3:
                        m_Icon2 = dataR.ReadString();
                        break;
                    case 4:
                        m_Icon3 = dataR.ReadString();
                        break;
                    case 5:
                        m_Id1 = dataR.ReadInt();
                        break;
                    case 6:
                        m_Id2 = dataR.ReadInt();
                        break;
                    case 7:
                        m_Id3 = dataR.ReadInt();
                        break;
                    case 8:
                        m_Count1 = dataR.ReadInt();
                        break;
                    case 9:
                        m_Count2 = dataR.ReadInt();
                        break;
                    case 10:
                        m_Count3 = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Eleven slots, 0 to 10. Each must match a case label in ReadRow, and the numbered columns
        /// must stay grouped so the index getters keep reading matching icon, id and count.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "PurchaseType",1
                    },

                    {
                        "Icon1",2
                    },

                    {
                        "Icon2",3
                    },

                    {
                        "Icon3",4
                    },

                    {
                        "Id1",5
                    },

                    {
                        "Id2",6
                    },

                    {
                        "Id3",7
                    },

                    {
                        "Count1",8
                    },

                    {
                        "Count2",9
                    },

                    {
                        "Count3",10
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
