// Stand-in for UnityEngine's Rigidbody2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        [SerializeField] private Vector2 m_Velocity;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set { m_Velocity = value; }
        }

        // Bodies are not simulated.
        public bool isKinematic
        {
            set { }
        }

        public void Sleep()
        {
            m_Velocity = Vector2.zero;
        }
    }
}
