/*
 * Fills the pack shop list by index from TDShopTable and resets the count on each open; the root
 * of each rendered cell must carry a PackageShopCell, which also receives the page for sprite
 * lookups.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class PackShopPage : AbstractPage
    {
        [SerializeField]
        private IUListView m_ListView;

        protected override void OnUIInit()
        {
            m_ListView.SetCellRenderer(OnCellRenderer);
        }

        protected override void OnOpen()
        {
            m_ListView.SetDataCount(TDShopTable.count);
        }

        protected void OnCellRenderer(Transform root, int index)
        {
            var cell = root.GetComponent<PackageShopCell>();
            cell.SetData(this, TDShopTable.dataList[index]);
        }
    }
}
