using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static id index of the level table: the levels 1 to count - 1 in order, plus the endless
    /// row 1000001. Parse fills it through the metadata name "level".
    /// </summary>
    public static class TDLevelTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "level" );

        static private Dictionary<int, TDLevel> m_DataCache = new Dictionary<int, TDLevel>();
        static private List<TDLevel> m_DataList = new List<TDLevel>();


        static private void CompleteRowAdd( TDLevel tdData )
        {

        }

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// Clears both stores first, so a second call replaces the data instead of appending to it.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDLevel.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDLevel instance = new TDLevel();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDLevel" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// </summary>
        static private void OnAddRow( TDLevel memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDLevelTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        static public int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        /// <summary>
        /// The live list in file order. Parse clears it in place, so a held reference sees every
        /// reload.
        /// </summary>
        static public List<TDLevel> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static public TDLevel GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDLevel", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
