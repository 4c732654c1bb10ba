/*
 * Loads the gifts table from a byte array into an id-keyed dictionary and a list in row order.
 * Parse clears both collections and builds one TDGifts per row. OnAddRow stores each row unless
 * its id is already taken. count, dataList and GetData read that shared static state, and Reload
 * is another call to Parse.
 */
using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public static class TDGiftsTable
    {
        /// <summary>
        /// Pairs Parse with the table name "gifts", exposed through metaData.
        /// </summary>
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "gifts" );

        static private Dictionary<int, TDGifts> m_DataCache = new Dictionary<int, TDGifts>();
        static private List<TDGifts> m_DataList = new List<TDGifts>();


        static private void CompleteRowAdd( TDGifts tdData )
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
        /// Clearing before reading makes every call a full replacement. Reset and CompleteRowAdd
        /// run after OnAddRow for each row, even a rejected one.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDGifts.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDGifts instance = new TDGifts();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDGifts" ) );
        }

        /// <summary>
        /// Duplicate ids keep the earliest row. For example, ids 5, 6, 5 log an error for the
        /// second 5 and count becomes 2.
        /// </summary>
        static private void OnAddRow( TDGifts memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDGiftsTable Id already exists {0}", id ) );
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
        /// Gives out the live list, which the next Parse empties and refills.
        /// </summary>
        static public List<TDGifts> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null for an unknown id.
        /// </summary>
        static public TDGifts GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDGifts", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
