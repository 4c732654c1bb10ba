/*
 * Loads the boost table from a byte array into a dictionary keyed by id plus a list in file order.
 * Parse empties both, reads every row into a TDBoost and hands it to OnAddRow. OnAddRow adds the
 * row to both collections unless its id is already present. count, dataList and GetData read from
 * the same static state, and Reload runs Parse again.
 */
using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public static class TDBoostTable
    {
        /// <summary>
        /// Pairs Parse with the table name "boost", exposed through metaData.
        /// </summary>
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "boost" );

        static private Dictionary<int, TDBoost> m_DataCache = new Dictionary<int, TDBoost>();
        static private List<TDBoost> m_DataList = new List<TDBoost>();


        static private void CompleteRowAdd( TDBoost tdData )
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
        /// Because both collections are cleared first, a reload replaces the previous rows instead
        /// of merging with them. Reset and CompleteRowAdd also run for rows rejected as duplicates.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDBoost.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDBoost instance = new TDBoost();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDBoost" ) );
        }

        /// <summary>
        /// The first row for an id wins. For example, ids 3, 3, 4 log one error and leave two rows.
        /// </summary>
        static private void OnAddRow( TDBoost memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDBoostTable Id already exists {0}", id ) );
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

        /// <summary>
        /// Returns the live list, not a copy, so the next Parse clears what a caller is holding.
        /// </summary>
        static public List<TDBoost> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Missing ids produce a logged warning and a null result.
        /// </summary>
        static public TDBoost GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDBoost", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
