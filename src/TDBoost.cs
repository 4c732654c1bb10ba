/*
 * Holds one boost row, an int id and a string, and reads it from a DataStreamReader. ReadRow
 * routes each field through the per-column slot array built from GetFieldHeadIndex.
 */
using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public class TDBoost
    {
        private string m_BoostFunc;

        private EInt m_Id = 0;

        public TDBoost()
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

        public string boostFunc
        {
            get
            {
                return m_BoostFunc;
            }
        }


        /// <summary>
        /// Stops when MoreFieldOnRow returns -1. Slot 0 reads an int and slot 1 reads a string. Any
        /// other slot changes nothing, and a missing BoostFunc column leaves m_BoostFunc null.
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
                        m_BoostFunc = dataR.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Slots 0 and 1 must match ReadRow's cases.
        /// </summary>
        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            Dictionary<string, int> indices = new Dictionary<string, int>( )
                {
                    {
                        "Id",0
                    },

                    {
                        "BoostFunc",1
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
