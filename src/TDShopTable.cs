/*
 * Loads the shop table from a byte array into a dictionary keyed by the string id and a list in
 * file order. Parse clears both, builds one TDShop per row and passes it to OnAddRow. OnAddRow
 * keeps the first row seen for each id. CheckHasData, GetData, count and dataList all read the
 * same static collections.
 */
using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public static class TDShopTable
    {
        /// <summary>
        /// Equals the three slots, indexes 0 to 2, that TDShop's GetIconString, GetItemId and
        /// GetItemCount accept.
        /// </summary>
        public const int MAX_PACKAGE_COUNT = 3;

        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "shop" );

        /// <summary>
        /// Keyed by string, so a lookup must match the Id text exactly, including case.
        /// </summary>
        static private Dictionary<string, TDShop> m_DataCache = new Dictionary<string, TDShop>();
        static private List<TDShop> m_DataList = new List<TDShop>();


        static private void CompleteRowAdd( TDShop tdData )
        {

        }

        #region 自定义业务逻辑

        /// <summary>
        /// Tests for the key without the warning GetData logs on a miss. The key must not be null,
        /// since Dictionary.ContainsKey throws ArgumentNullException for a null key.
        /// </summary>
        public static bool CheckHasData( string key )
        {
            if( m_DataCache.ContainsKey( key ) )
            {
                return true;
            }
            return false;
        }

        #endregion

        public static TDTableMetaData metaData
        {
            get
            {
                return m_MetaData;
            }
        }

        /// <summary>
        /// Each call replaces the previous rows because both collections are cleared first. Reset
        /// and CompleteRowAdd run for every row read, duplicates included.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDShop.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDShop instance = new TDShop();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDShop" ) );
        }

        /// <summary>
        /// A repeated id keeps the first row read. A row whose Id column was never read has a null
        /// id, and ContainsKey throws on null.
        /// </summary>
        static private void OnAddRow( TDShop memberInstance )
        {
            string id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDShopTable Id already exists {0}", id ) );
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

        static public List<TDShop> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null when the key is not present.
        /// </summary>
        static public TDShop GetData( string key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDShop", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
