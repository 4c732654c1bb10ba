/*
 * Maps grid cell indices to local positions inside a view area; SetGridAndViewSize must be called
 * first to set the cell size.
 */
using Ixberex;
using UnityEngine;
using Vector2Int = Ixberex.Vector2Int;

namespace SydaTia.Game
{
    public class GridCoordinateSystem
    {
        protected Vector2Int m_GridSize;

        protected Vector2 m_ViewSize;

        protected Vector2 m_CellSize;

        public void SetGridAndViewSize(Vector2Int gridSize, Vector2 viewSize)
        {
            m_GridSize = gridSize;
            m_ViewSize = viewSize;
            // Cell size is view size over cell count per axis, e.g. a 7x10 grid on a 7x10 view
            // gives 1x1 cells.
            m_CellSize = new Vector2(m_ViewSize.x / m_GridSize.x, m_ViewSize.y / m_GridSize.y);
        }

        public Vector3 GetCellLocalPosition(Vector2Int index)
        {
            Vector3 result = default(Vector3);
            // Returns the cell center measured from the corner of cell (0,0): with 1-unit cells,
            // index (2,3) maps to (2.5, 3.5, 0).
            result.x = (index.x + 0.5f) * m_CellSize.x;
            result.y = (index.y + 0.5f) * m_CellSize.y;
            result.z = 0f;
            return result;
        }

        public Vector3 GetCellLocalPosition(int x, int y)
        {
            Vector3 result = default(Vector3);
            result.x = (x + 0.5f) * m_CellSize.x;
            result.y = (y + 0.5f) * m_CellSize.y;
            result.z = 0f;
            return result;
        }
    }
}
