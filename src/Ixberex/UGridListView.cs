using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list view that lays its cells out in rows of m_MaxRow cells.
    /// </summary>
    public class UGridListView : IUListView
    {
        /// <summary>
        /// Cells in one row.
        /// </summary>
        public int m_MaxRow = 3;

        protected override void LayoutCell(Transform cell, int index)
        {
            int perRow = m_MaxRow > 0 ? m_MaxRow : 1;
            int column = index % perRow;
            int row = index / perRow;
            cell.localPosition = new Vector3(column * m_CellSize.x, -row * m_CellSize.y, 0);
        }
    }
}
