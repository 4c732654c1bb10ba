using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static index of the constant table, keyed by the ConstType names, filled by Parse through
    /// the metadata name "const".
    /// </summary>
    public static class TDConstTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "const" );

        static private Dictionary<string, TDConst> m_DataCache = new Dictionary<string, TDConst>();
        static private List<TDConst> m_DataList = new List<TDConst>();


        static private void CompleteRowAdd( TDConst tdData )
        {

        }

        #region 自定义业务逻辑

        /// <summary>
        /// The value of the row named like type (SOUND_WIN for ConstType.SOUND_WIN). A missing row
        /// logs a warning and returns null.
        /// </summary>
        public static string QueryString( ConstType type )
        {
            TDConst data = GetData( type.ToString() );
            if( data == null )
            {
                return null;
            }
            return data.value;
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
        /// Clears both stores first, so a second call replaces the data instead of appending to it.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDConst.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDConst instance = new TDConst();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDConst" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// A row without a key is dropped with an error too.
        /// </summary>
        static private void OnAddRow( TDConst memberInstance )
        {
            string id = memberInstance.id;

            if (string.IsNullOrEmpty( id ))
            {
                Log.e( string.Format( "Invaild,  TDConstTable row without Id" ) );
                return;
            }

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDConstTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static private TDConst GetData( string key )
        {
            if (key != null && m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDConst", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
