using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A list of cells: SetDataCount(n) makes n fresh cells from the cell template under the content
    /// root, one after another, and hands each (its Transform, its index) to the cell renderer.
    /// The template itself is never shown as a cell.
    /// </summary>
    public class IUListView : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_CellTemplate;

        [SerializeField]
        private Transform m_ContentRoot;

        [SerializeField]
        protected Vector2 m_CellSize = new Vector2(100, 100);

        private readonly List<GameObject> m_Cells = new List<GameObject>();
        private Action<Transform, int> m_CellRenderer;

        public void SetCellRenderer(Action<Transform, int> renderer)
        {
            m_CellRenderer = renderer;
        }

        public void SetDataCount(int count)
        {
            ClearCells();
            if (m_CellTemplate == null)
            {
                Log.e(name + ": list view has no cell template");
                return;
            }

            Transform content = m_ContentRoot != null ? m_ContentRoot : transform;
            HideTemplate();

            for (int i = 0; i < count; ++i)
            {
                GameObject cell = Instantiate(m_CellTemplate, content);
                cell.name = m_CellTemplate.name + i;
                if (!cell.activeSelf)
                {
                    cell.SetActive(true);
                }
                m_Cells.Add(cell);
                LayoutCell(cell.transform, i);

                if (m_CellRenderer != null)
                {
                    m_CellRenderer(cell.transform, i);
                }
            }
        }

        /// <summary>
        /// Places a cell: one under another.
        /// </summary>
        protected virtual void LayoutCell(Transform cell, int index)
        {
            cell.localPosition = new Vector3(0, -index * m_CellSize.y, 0);
        }

        private void ClearCells()
        {
            for (int i = 0; i < m_Cells.Count; ++i)
            {
                if (m_Cells[i] != null)
                {
                    Destroy(m_Cells[i]);
                }
            }
            m_Cells.Clear();
        }

        // A template placed inside the list (rather than a prefab asset) stays hidden.
        private void HideTemplate()
        {
            if (!m_CellTemplate.activeSelf)
            {
                return;
            }

            for (Transform node = m_CellTemplate.transform.parent; node != null; node = node.parent)
            {
                if (node == transform)
                {
                    m_CellTemplate.SetActive(false);
                    return;
                }
            }
        }
    }
}
