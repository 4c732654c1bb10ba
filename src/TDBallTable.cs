/*
 * Loads the ball table from a byte array and keeps its rows in memory for lookup by id. Parse
 * clears the cached rows, reads each row into a new TDBall, and passes it to OnAddRow. OnAddRow
 * stores the row both in a dictionary keyed by id and in a list in file order. count, dataList and
 * GetData read that shared state, and Reload simply runs Parse again.
 */
using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public static class TDBallTable
    {
        /// <summary>
        /// Pairs Parse with the table name "ball" so the loader can be reached through metaData.
        /// </summary>
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "ball" );

        /// <summary>
        /// Filled together with m_DataList by OnAddRow, so both hold the same rows; the list keeps
        /// the order in which they were read.
        /// </summary>
        static private Dictionary<int, TDBall> m_DataCache = new Dictionary<int, TDBall>();
        static private List<TDBall> m_DataList = new List<TDBall>();


        static private void CompleteRowAdd( TDBall tdData )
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
        /// Clearing first makes a second call replace the table rather than add to it. Reset and
        /// CompleteRowAdd run for every row read, including a row that OnAddRow drops as a
        /// duplicate.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDBall.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDBall instance = new TDBall();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDBall" ) );
        }

        /// <summary>
        /// On a repeated id the first row read stays, and the later one is logged as an error and
        /// discarded. For example, rows with ids 1, 2, 1 leave count at 2.
        /// </summary>
        static private void OnAddRow( TDBall memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDBallTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        static public void Reload( byte[] fileData )
        {
            Parse( fileData );
        }

        static public int count
        {
            get
            {
                return m_DataCache.Count;
            }
        }

        static public List<TDBall> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null for an id that wasn't loaded, so callers must check the
        /// result before using it.
        /// </summary>
        static public TDBall GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDBall", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
