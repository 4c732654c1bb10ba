using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static id index of the wheel table, the slots 1 to 8, filled by Parse through the metadata
    /// name "wheel".
    /// </summary>
    public static class TDWheelTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "wheel" );

        static private Dictionary<int, TDWheel> m_DataCache = new Dictionary<int, TDWheel>();
        static private List<TDWheel> m_DataList = new List<TDWheel>();


        static private void CompleteRowAdd( TDWheel tdData )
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

            int[] fieldIndex = dataR.GetFieldIndex( TDWheel.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDWheel instance = new TDWheel();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDWheel" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// </summary>
        static private void OnAddRow( TDWheel memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDWheelTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static public TDWheel GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDWheel", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
