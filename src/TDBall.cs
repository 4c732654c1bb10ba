/*
 * Holds one row of the ball table as read-only values and fills them from a DataStreamReader.
 * GetFieldHeadIndex gives each column name a slot number. The table loader turns those slots into
 * an array indexed by column position. ReadRow walks the current row's fields and uses that array
 * to pick the member each value goes into.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDBall
    {
        private string m_SpriteName;

        private string m_PrefabName;

        /// <summary>
        /// Key of the row in TDBallTable's lookup, so two rows with the same value can't both be
        /// kept there.
        /// </summary>
        private EInt m_Id = 0;

        private EInt m_Radium = 0;

        private EInt m_Price = 0;

        public TDBall()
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

        public int radium
        {
            get
            {
                return m_Radium;
            }
        }

        public string spriteName
        {
            get
            {
                return m_SpriteName;
            }
        }

        public string prefabName
        {
            get
            {
                return m_PrefabName;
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
        /// Reads fields until MoreFieldOnRow returns -1. filedIndex[nToken] turns a field's column
        /// position into a slot from GetFieldHeadIndex. For example, if Price is the third column
        /// in the file, filedIndex[2] is 4 and that value lands in m_Price. A slot that matches no
        /// case changes no member. A column absent from the file leaves its member at its initial
        /// value.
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
                        m_Radium = dataR.ReadInt();
                        break;
                    case 2:
                        m_SpriteName = dataR.ReadString();
                        break;
                    case 3:
                        m_PrefabName = dataR.ReadString();
                        break;
                    case 4:
                        m_Price = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Each slot number here must match a case label in ReadRow, so adding a column means
        /// adding it in both places under the same number.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "Radium",1
                    },

                    {
                        "SpriteName",2
                    },

                    {
                        "PrefabName",3
                    },

                    {
                        "Price",4
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
