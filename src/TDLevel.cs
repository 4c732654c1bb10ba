/*
 * Holds one level row: an id, a level model, a design flag, a ball count, a random block count, an
 * elimite count and three scores. ReadRow fills these members from the current row of a
 * DataStreamReader. It looks each field up in the column-to-slot array that the loader builds from
 * GetFieldHeadIndex.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDLevel
    {
        /// <summary>
        /// Only bool in the row, read with ReadBool; it stays false when the file has no
        /// DesignLevel column.
        /// </summary>
        private bool m_DesignLevel;

        private EInt m_Id = 0;

        private EInt m_LevelModel = 0;

        private EInt m_BallCount = 0;

        private EInt m_RandomBlockCount = 0;

        private EInt m_ElimiteCount = 0;

        /// <summary>
        /// m_Score1, m_Score2 and m_Score3 are read from separate columns. Nothing here relates
        /// them to each other.
        /// </summary>
        private EInt m_Score1 = 0;

        private EInt m_Score2 = 0;

        private EInt m_Score3 = 0;

        public TDLevel()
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

        public int levelModel
        {
            get
            {
                return m_LevelModel;
            }
        }

        public bool designLevel
        {
            get
            {
                return m_DesignLevel;
            }
        }

        public int ballCount
        {
            get
            {
                return m_BallCount;
            }
        }

        public int randomBlockCount
        {
            get
            {
                return m_RandomBlockCount;
            }
        }

        public int elimiteCount
        {
            get
            {
                return m_ElimiteCount;
            }
        }

        public int score1
        {
            get
            {
                return m_Score1;
            }
        }

        public int score2
        {
            get
            {
                return m_Score2;
            }
        }

        public int score3
        {
            get
            {
                return m_Score3;
            }
        }


        /// <summary>
        /// Walks the row until MoreFieldOnRow returns -1, translating each column position through
        /// filedIndex. For a file whose columns are Id, Score3, DesignLevel, BallCount, filedIndex
        /// is [0, 8, 2, 3]. The second field goes to m_Score3, the third is read as a bool, and the
        /// fourth goes to m_BallCount. Slot 2 is the only one read with ReadBool. Slots outside 0
        /// to 8 change nothing.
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
                        m_LevelModel = dataR.ReadInt();
                        break;
                    case 2:
                        m_DesignLevel = dataR.ReadBool();
                        break;
                    case 3:
                        m_BallCount = dataR.ReadInt();
                        break;
                    case 4:
                        m_RandomBlockCount = dataR.ReadInt();
                        break;
                    case 5:
                        m_ElimiteCount = dataR.ReadInt();
                        break;
                    case 6:
                        m_Score1 = dataR.ReadInt();
                        break;
                    case 7:
                        m_Score2 = dataR.ReadInt();
                        break;
                    case 8:
                        m_Score3 = dataR.ReadInt();
                        break;
                }
            }
        }

        /// <summary>
        /// Nine slots, 0 to 8. Each must equal a case label in ReadRow, and a new column needs the
        /// same number in both places.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "LevelModel",1
                    },

                    {
                        "DesignLevel",2
                    },

                    {
                        "BallCount",3
                    },

                    {
                        "RandomBlockCount",4
                    },

                    {
                        "ElimiteCount",5
                    },

                    {
                        "Score1",6
                    },

                    {
                        "Score2",7
                    },

                    {
                        "Score3",8
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
