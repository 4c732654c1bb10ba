using System;
using System.Collections.Generic;
using System.Globalization;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static key index of the language table, filled by Parse through the metadata name
    /// "language". Get and GetFormat give the text for a key.
    /// </summary>
    public static class TDLanguageTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "language" );

        static private Dictionary<string, TDLanguage> m_DataCache = new Dictionary<string, TDLanguage>();
        static private List<TDLanguage> m_DataList = new List<TDLanguage>();


        static private void CompleteRowAdd( TDLanguage tdData )
        {

        }

        #region 自定义业务逻辑

        /// <summary>
        /// The text for key. A missing key logs a warning and returns null.
        /// </summary>
        public static string Get( string key )
        {
            TDLanguage data = GetData( key );
            if( data == null )
            {
                return null;
            }
            return data.value;
        }

        /// <summary>
        /// The text for key with args put into its placeholders (numbers written the invariant
        /// way, 1.99). A missing key returns null; a text whose placeholders do not fit args is
        /// returned as it is, with a warning.
        /// </summary>
        public static string GetFormat( string key, params object[] args )
        {
            string format = Get( key );
            if( format == null )
            {
                return null;
            }

            try
            {
                return string.Format( CultureInfo.InvariantCulture, format, args );
            }
            catch( FormatException )
            {
                Log.w( string.Format( "Language text of {0} does not fit its arguments: {1}", key, format ) );
                return format;
            }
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

            int[] fieldIndex = dataR.GetFieldIndex( TDLanguage.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDLanguage instance = new TDLanguage();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDLanguage" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// A row without a key is dropped with an error too.
        /// </summary>
        static private void OnAddRow( TDLanguage memberInstance )
        {
            string id = memberInstance.key;

            if (string.IsNullOrEmpty( id ))
            {
                Log.e( string.Format( "Invaild,  TDLanguageTable row without Id" ) );
                return;
            }

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDLanguageTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static private TDLanguage GetData( string key )
        {
            if (key != null && m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDLanguage", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
