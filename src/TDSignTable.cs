using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static id index of the sign table, the days 0 to 6 of a week, filled by Parse through the
    /// metadata name "sign".
    /// </summary>
    public static class TDSignTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "sign" );

        static private Dictionary<int, TDSign> m_DataCache = new Dictionary<int, TDSign>();
        static private List<TDSign> m_DataList = new List<TDSign>();


        static private void CompleteRowAdd( TDSign tdData )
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

            int[] fieldIndex = dataR.GetFieldIndex( TDSign.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDSign instance = new TDSign();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDSign" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// </summary>
        static private void OnAddRow( TDSign memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDSignTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static public TDSign GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDSign", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
