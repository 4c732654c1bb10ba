using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static id index of the achievement types, filled by Parse through the metadata name
    /// "achievement_type". Each type names its process class; TDAchievementTable.InitAchievementGroups
    /// hands each type its achievements.
    /// </summary>
    public static class TDAchievementTypeTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "achievement_type" );

        static private Dictionary<int, TDAchievementType> m_DataCache = new Dictionary<int, TDAchievementType>();
        static private List<TDAchievementType> m_DataList = new List<TDAchievementType>();


        static private void CompleteRowAdd( TDAchievementType tdData )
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

            int[] fieldIndex = dataR.GetFieldIndex( TDAchievementType.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDAchievementType instance = new TDAchievementType();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDAchievementType" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// </summary>
        static private void OnAddRow( TDAchievementType memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDAchievementTypeTable Id already exists {0}", id ) );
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
        static public List<TDAchievementType> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// A missing key logs a warning and returns null, so callers must check the result.
        /// </summary>
        static public TDAchievementType GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDAchievementType", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
