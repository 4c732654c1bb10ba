namespace Ixberex
{
    /// <summary>
    /// Binds a table's parse method to its table name. TableModule loads
    /// Resources "config/" + tableName as a TextAsset and hands its bytes to onParse.
    /// </summary>
    public class TDTableMetaData
    {
        private DTableOnParse m_OnParse;
        private string m_TableName;

        public TDTableMetaData(DTableOnParse onParse, string tableName)
        {
            m_OnParse = onParse;
            m_TableName = tableName;
        }

        public string tableName
        {
            get
            {
                return m_TableName;
            }
        }

        public DTableOnParse onParse
        {
            get
            {
                return m_OnParse;
            }
        }
    }
}
