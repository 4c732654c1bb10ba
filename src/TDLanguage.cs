using System.Collections.Generic;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// One text of the language table: a key and the text shown for it. The text of a format key
    /// holds string.Format placeholders ({0}).
    /// </summary>
    public class TDLanguage
    {
        private string m_Key;

        private string m_Value;

        public TDLanguage()
        {

        }

        public void Reset()
        {

        }

        public string key
        {
            get
            {
                return m_Key;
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
                        m_Key = dataR.ReadString();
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
                        "Key",0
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
