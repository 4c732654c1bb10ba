// Stand-in for UnityEngine's Ray2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public struct Ray2D
    {
        private Vector2 m_Origin;
        private Vector2 m_Direction;

        public Ray2D(Vector2 origin, Vector2 direction)
        {
            m_Origin = origin;
            m_Direction = direction.normalized;
        }

        public Vector2 origin { get { return m_Origin; } }

        public Vector2 direction { get { return m_Direction; } }
    }
}
