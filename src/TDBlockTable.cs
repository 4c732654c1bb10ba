/*
 * Loads the block table into a dictionary keyed by id and a list in file order, just as the other
 * table loaders do. It can also group the loaded blocks by blockType for lookup and random picks.
 * That grouping is a separate map built only by InitBlockListMap from the current list. Parse
 * never rebuilds it, so the map reflects whatever rows existed when InitBlockListMap last ran.
 */
using System.Collections.Generic;
using Ixberex;
#pragma warning disable 0219
namespace SydaTia.Game
{
    public static class TDBlockTable
    {
        private static readonly TDTableMetaData m_MetaData = new TDTableMetaData( Parse, "block" );

        static private Dictionary<int, TDBlock> m_DataCache = new Dictionary<int, TDBlock>();
        static private List<TDBlock> m_DataList = new List<TDBlock>();

        /// <summary>
        /// Null until InitBlockListMap runs. While it is null, GetBlockListAsType returns null and
        /// GetRandomBlockIDAsType returns -1.
        /// </summary>
        static private Dictionary<int, List<TDBlock>> m_BlockListMap;

        static private void CompleteRowAdd( TDBlock tdData )
        {

        }

        #region 自定义业务逻辑

        /// <summary>
        /// Must run after Parse, and again after any Reload, because it copies from m_DataList and
        /// each call replaces the whole map. Walking the list from the end leaves each type's
        /// blocks in reverse file order. For example, rows with types 1, 2, 1 and ids 10, 11, 12
        /// give {1: [12, 10], 2: [11]}. A list is created only when a block goes into it, so no
        /// stored list is empty.
        /// </summary>
        public static void InitBlockListMap()
        {
            m_BlockListMap = new Dictionary<int, List<TDBlock>>();
            for( int i = m_DataList.Count - 1; i >= 0; i-- )
            {
                var block = m_DataList[i];
                // Looks up the map being built, since m_BlockListMap was replaced at the start of
                // this method.
                var blockList = GetBlockListAsType( block.blockType );
                if( blockList == null )
                {
                    blockList = new List<TDBlock>();
                    m_BlockListMap.Add( block.blockType, blockList );
                }
                blockList.Add( block );
            }
        }

        /// <summary>
        /// Hands back the stored list itself, so changes a caller makes to it change the map as
        /// well.
        /// </summary>
        public static List<TDBlock> GetBlockListAsType( int type )
        {
            if( m_BlockListMap == null )
            {
                return null;
            }

            List<TDBlock> blockList;
            m_BlockListMap.TryGetValue( type, out blockList );

            return blockList;
        }

        /// <summary>
        /// Returns -1 both when the map hasn't been built and when no block has this type.
        /// </summary>
        public static int GetRandomBlockIDAsType( int type )
        {
            var blockList = GetBlockListAsType( type );
            if( blockList == null )
            {
                return -1;
            }

            // A single entry is returned directly without drawing a random index.
            if( blockList.Count == 1 )
            {
                return blockList[0].id;
            }

            return blockList[ RandomHelper.Range( 0, blockList.Count ) ].id;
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
        /// Clears and refills the id lookup and list; the blockType map is left as it was until
        /// InitBlockListMap is called again.
        /// </summary>
        static public void Parse( byte[] fileData )
        {
            m_DataCache.Clear();
            m_DataList.Clear();

            DataStreamReader dataR = new DataStreamReader( fileData );
            int rowCount = dataR.GetRowCount();

            int[] fieldIndex = dataR.GetFieldIndex( TDBlock.GetFieldHeadIndex() );

            for (int i = 0; i < rowCount; i++)
            {
                TDBlock instance = new TDBlock();

                instance.ReadRow( dataR, fieldIndex );
                OnAddRow( instance );

                instance.Reset();
                CompleteRowAdd( instance );
            }

            Log.i( string.Format( "Parse Success TDBlock" ) );
        }

        /// <summary>
        /// Keeps the first row for each id; a later row with the same id is logged and left out of
        /// both collections, and so out of the type map too.
        /// </summary>
        static private void OnAddRow( TDBlock memberInstance )
        {
            int id = memberInstance.id;

            if (m_DataCache.ContainsKey( id ))
            {
                Log.e( string.Format( "Invaild,  TDBlockTable Id already exists {0}", id ) );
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

        static public List<TDBlock> dataList
        {
            get
            {
                return m_DataList;
            }
        }

        /// <summary>
        /// Logs a warning and returns null when the id is absent.
        /// </summary>
        static public TDBlock GetData( int key )
        {
            if (m_DataCache.ContainsKey( key ))
            {
                return m_DataCache[key];
            }

            Log.w( string.Format( "Can't find key {0} in TDBlock", key ) );
            return null;
        }
    }
}
#pragma warning restore 0219
