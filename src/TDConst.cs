using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// One constant: the ConstType name as Id and its value as text.
    /// </summary>
    public class TDConst
    {
        private string m_Id;

        private string m_Value;

        public TDConst()
        {

        }

        public void Reset()
        {

        }

        public string id
        {
            get
            {
                return m_Id;
            }
        }

        public string value
        {
            get
            {
                return m_Value;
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
                        m_Id = dataR.ReadString();
                        break;
                    case 1:
                        m_Value = dataR.ReadString();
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
                        "Value",1
                    },

                };
            return indices;
        }
    }
}
#pragma warning restore 0219
