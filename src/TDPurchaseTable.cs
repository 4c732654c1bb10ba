using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static string-id index of the purchase table, filled by Parse through the metadata name
    /// "purchase". Keys are case-sensitive.
    /// </summary>
    public static class TDPurchaseTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "purchase" );

        static private Dictionary<string, TDPurchase> m_DataCache = new Dictionary<string, TDPurchase>();
        static private List<TDPurchase> m_DataList = new List<TDPurchase>();


        static private void CompleteRowAdd( TDPurchase tdData )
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

            int[] fieldIndex = dataR.GetFieldIndex( TDPurchase.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDPurchase instance = new TDPurchase();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDPurchase" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// A row without a key is dropped with an error too.
        /// </summary>
        static private void OnAddRow( TDPurchase memberInstance )
        {
            string id = memberInstance.id;

            if (string.IsNullOrEmpty( id ))
            {
                Log.e( string.Format( "Invaild,  TDPurchaseTable row without Id" ) );
                return;
            }

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDPurchaseTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        /// <summary>
        /// The live list in file order. Parse clears it in place, so a held reference sees every
        /// reload.
        /// </summary>
        static public List<TDPurchase> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static public TDPurchase GetData( string key )
        {
            if (key != null && m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDPurchase", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
