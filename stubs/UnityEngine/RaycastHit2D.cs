// Stand-in for UnityEngine's RaycastHit2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's, this hit has no distance, no fraction and no implicit bool conversion.
    /// </summary>
    public struct RaycastHit2D
    {
        private Collider2D m_Collider;
        private Vector2 m_Point;
        private Vector2 m_Normal;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal)
        {
            m_Collider = collider;
            m_Point = point;
            m_Normal = normal;
        }

        public Collider2D collider { get { return m_Collider; } }

        public Vector2 point { get { return m_Point; } }

        public Vector2 normal { get { return m_Normal; } }
    }
}
