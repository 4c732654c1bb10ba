using System.Collections.Generic;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Loads every table when it is added: each metadata's file Resources "config/" + tableName
    /// (Assets/Resources/config/&lt;tableName&gt;.txt) is handed as bytes to the table's Parse. Then it
    /// builds what the tables need built (the block groups by type, the achievements in their
    /// types) and reports isTableLoadFinish.
    /// </summary>
    public class TableModule : AbstractModule
    {
        private const string TABLE_FOLDER = "config/";

        private bool m_IsTableLoadFinish;

        public bool isTableLoadFinish
        {
            get
            {
                return m_IsTableLoadFinish;
            }
        }

        protected override void OnComAwake()
        {
            LoadAllTables();
        }

        private void LoadAllTables()
        {
            m_IsTableLoadFinish = false;

            List<TDTableMetaData> tables = new List<TDTableMetaData>
            {
                TDBallTable.metaData,
                TDBlockTable.metaData,
                TDBoostTable.metaData,
                TDGiftsTable.metaData,
                TDShopTable.metaData,
                TDItemTable.metaData,
                TDLevelTable.metaData,
                TDPurchaseTable.metaData,
                TDSignTable.metaData,
                TDWheelTable.metaData,
                TDLanguageTable.metaData,
                TDConstTable.metaData,
                TDAchievementTypeTable.metaData,
                TDAchievementTable.metaData,
            };

            int loadedCount = 0;
            for (int i = 0; i < tables.Count; i++)
            {
                if (LoadTable(tables[i]))
                {
                    loadedCount++;
                }
            }

            TDBlockTable.InitBlockListMap();
            TDAchievementTable.InitAchievementGroups();

            Log.i(string.Format("TableModule: {0}/{1} tables loaded.", loadedCount, tables.Count));
            m_IsTableLoadFinish = true;
        }

        /// <summary>
        /// A missing file is logged as an error and parsed as an empty table, so the table's
        /// lists are empty rather than left from an earlier load.
        /// </summary>
        private bool LoadTable(TDTableMetaData metaData)
        {
            string path = TABLE_FOLDER + metaData.tableName;
            TextAsset asset = Resources.Load<TextAsset>(path);
            if (asset == null || asset.bytes == null)
            {
                Log.e("TableModule: table file not found: " + path);
                metaData.onParse(new byte[0]);
                return false;
            }

            Log.i(string.Format("TableModule: load table {0}", metaData.tableName));
            metaData.onParse(asset.bytes);
            return true;
        }
    }
}
