/*
 * Holds one row of the block table: an id, a block type and two asset names. GetFieldHeadIndex
 * assigns each column a slot number. ReadRow then uses the per-column array built from those slots
 * to route each field of the current row into the matching member.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDBlock
    {
        private string m_SpriteName;

        private string m_PrefabName;

        private EInt m_Id = 0;

        /// <summary>
        /// Grouping key used by TDBlockTable.InitBlockListMap and GetRandomBlockIDAsType.
        /// </summary>
        private EInt m_BlockType = 0;

        public TDBlock()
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

        public int blockType
        {
            get
            {
                return m_BlockType;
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


        /// <summary>
        /// Consumes fields until MoreFieldOnRow returns -1, mapping each column position through
        /// filedIndex to a slot. With columns ordered Id, PrefabName, BlockType, filedIndex is [0,
        /// 3, 1], so the second field is read as a string into m_PrefabName. Unmatched slots assign
        /// nothing.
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
                        m_BlockType = dataR.ReadInt();
                        break;
                    case 2:
                        m_SpriteName = dataR.ReadString();
                        break;
                    case 3:
                        m_PrefabName = dataR.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Slot numbers must stay in step with ReadRow's case labels.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "BlockType",1
                    },

                    {
                        "SpriteName",2
                    },

                    {
                        "PrefabName",3
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
