using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    /// <summary>
    /// Static id index of the achievements, filled by Parse through the metadata name
    /// "achievement". InitAchievementGroups hands them to their types.
    /// </summary>
    public static class TDAchievementTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "achievement" );

        static private Dictionary<int, TDAchievement> m_DataCache = new Dictionary<int, TDAchievement>();
        static private List<TDAchievement> m_DataList = new List<TDAchievement>();


        static private void CompleteRowAdd( TDAchievement tdData )
        {

        }

        #region 自定义业务逻辑

        /// <summary>
        /// Hands every achievement, in file order, to its type in TDAchievementTypeTable, so each
        /// type's list keeps the file order. The types' lists are cleared first, so a second call
        /// rebuilds the groups instead of adding twice. Both tables must be parsed first.
        /// </summary>
        public static void InitAchievementGroups()
        {
            List<TDAchievementType> typeList = TDAchievementTypeTable.dataList;
            for( int i = 0; i < typeList.Count; i++ )
            {
                typeList[i].Reset();
            }

            for( int i = 0; i < m_DataList.Count; i++ )
            {
                TDAchievement achievement = m_DataList[i];
                TDAchievementType type = TDAchievementTypeTable.GetData( achievement.typeID );
                if( type == null )
                {
                    Log.e( string.Format( "Achievement {0} has an unknown type {1}", achievement.id, achievement.typeID ) );
                    continue;
                }
                type.AddAchievements( achievement );
            }

            for( int i = 0; i < typeList.Count; i++ )
            {
                if( typeList[i].GetAchievements() == null )
                {
                    Log.w( string.Format( "Achievement type {0} has no achievements", typeList[i].id ) );
                }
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

            int[] fieldIndex = dataR.GetFieldIndex( TDAchievement.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDAchievement instance = new TDAchievement();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDAchievement" ) );
        }

        /// <summary>
        /// On a duplicate key the first row stays and the later one is dropped with an error.
        /// </summary>
        static private void OnAddRow( TDAchievement memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDAchievementTable Id already exists {0}", id ) );
                return;
            }

            m_DataCache.Add( id, memberInstance );
            m_DataList.Add( memberInstance );
        }
    }
}
#pragma warning restore 0219
