// Stand-in for UnityEngine's RaycastHit2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    // The result of Physics2D.Raycast; empty (collider null, false as a bool) when nothing was hit.
    public struct RaycastHit2D
    {
        private Collider2D m_Collider;
        private Vector2 m_Centroid;
        private Vector2 m_Point;
        private Vector2 m_Normal;
        private float m_Distance;
        private float m_Fraction;

        internal RaycastHit2D(Collider2D collider, Vector2 point, Vector2 normal, float distance, float fraction)
        {
            m_Collider = collider;
            m_Point = point;
            m_Centroid = point;
            m_Normal = normal;
            m_Distance = distance;
            m_Fraction = fraction;
        }

        public Collider2D collider
        {
            get { return m_Collider; }
        }

        public Vector2 point
        {
            get { return m_Point; }
            set { m_Point = value; }
        }

        public Vector2 centroid
        {
            get { return m_Centroid; }
            set { m_Centroid = value; }
        }

        public Vector2 normal
        {
            get { return m_Normal; }
            set { m_Normal = value; }
        }

        public float distance
        {
            get { return m_Distance; }
            set { m_Distance = value; }
        }

        // Distance along the ray as a share of the distance the ray was cast for.
        public float fraction
        {
            get { return m_Fraction; }
            set { m_Fraction = value; }
        }

        public Transform transform
        {
            get { return m_Collider != null ? m_Collider.transform : null; }
        }

        public Rigidbody2D rigidbody
        {
            get { return m_Collider != null ? m_Collider.attachedRigidbody : null; }
        }

        public static implicit operator bool(RaycastHit2D hit)
        {
            return hit.collider != null;
        }
    }
}
