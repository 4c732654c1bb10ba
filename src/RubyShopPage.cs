/*
 * Fills the diamond shop list with only the purchase rows whose itemID is positive. The filtered
 * list is rebuilt on each open, so list indices point into it rather than into TDPurchaseTable.
 * Cells without a RubyShopCell are skipped.
 */
using UnityEngine;
using Ixberex;
using System.Collections.Generic;

namespace SydaTia.Game
{
    public class RubyShopPage : AbstractPage
    {
        [SerializeField]
        private IUListView m_ListView;

        private List<TDPurchase> m_DataList;

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
        }

        protected override void OnOpen()
        {
            m_DataList = new List<TDPurchase>();
            List<TDPurchase> dataList = TDPurchaseTable.dataList;
            // For example, table rows with itemIDs 0, 3 and 5 give a two-entry list, so cell index
            // 0 shows the row with itemID 3.
            for (int i = 0; i < dataList.Count; i++)
            {
                TDPurchase data = dataList[i];
                if (data.itemID > 0)
                {
                    m_DataList.Add(data);
                }
            }
            m_ListView.SetDataCount(m_DataList.Count);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            var cell = root.GetComponent<RubyShopCell>();
            if (cell == null)
            {
                return;
            }
            cell.SetData(this, m_DataList[index], index);
        }
    }
}
