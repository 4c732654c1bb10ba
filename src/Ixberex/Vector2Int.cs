using System;

namespace Ixberex
{
    /// <summary>
    /// A grid index (x column, y row).
    /// </summary>
    [Serializable]
    public struct Vector2Int
    {
        public int x;
        public int y;

        public Vector2Int(int x, int y)
        {
            this.x = x;
            this.y = y;
        }

        public void Set(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
