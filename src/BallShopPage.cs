/*
 * Fills the ball shop list: each open sets the item count to the size of TDBallTable, and the list
 * view asks for cells by index, each filled from the TDBallTable entry at that index.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class BallShopPage : AbstractPage
    {
        [SerializeField]
        private IUListView m_ListView;

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
        }

        protected override void OnOpen()
        {
            m_ListView.SetDataCount(TDBallTable.count);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            // The root of every rendered cell must carry a BallShopCell, or the next line
            // dereferences null.
            var cell = root.GetComponent<BallShopCell>();
            cell.SetData(this, TDBallTable.dataList[index]);
        }
    }
}
