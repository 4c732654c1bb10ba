// Stand-in for UnityEngine's Rigidbody2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Keeps its values; the body is not simulated. Forces are summed in totalForce, impulses change the velocity at once.
    public class Rigidbody2D : Component
    {
        [SerializeField] private RigidbodyType2D m_BodyType = RigidbodyType2D.Dynamic;
        [SerializeField] private bool m_Simulated = true;
        [SerializeField] private float m_Mass = 1f;
        [SerializeField] private float m_GravityScale = 1f;
        [SerializeField] private Vector2 m_Velocity;
        [SerializeField] private float m_AngularVelocity;
        private Vector2 m_TotalForce;
        private bool m_IsSleeping;

        public Vector2 velocity
        {
            get { return m_Velocity; }
            set
            {
                m_Velocity = value;
                if (value.sqrMagnitude > 0f)
                {
                    m_IsSleeping = false;
                }
            }
        }

        public float angularVelocity
        {
            get { return m_AngularVelocity; }
            set { m_AngularVelocity = value; }
        }

        public RigidbodyType2D bodyType
        {
            get { return m_BodyType; }
            set { m_BodyType = value; }
        }

        public bool isKinematic
        {
            get { return m_BodyType == RigidbodyType2D.Kinematic; }
            set { m_BodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        }

        public bool simulated
        {
            get { return m_Simulated; }
            set { m_Simulated = value; }
        }

        public float mass
        {
            get { return m_Mass; }
            set { m_Mass = value; }
        }

        public float gravityScale
        {
            get { return m_GravityScale; }
            set { m_GravityScale = value; }
        }

        // The forces added since the body last slept.
        public Vector2 totalForce
        {
            get { return m_TotalForce; }
            set { m_TotalForce = value; }
        }

        // The body's position is its transform's world position.
        public Vector2 position
        {
            get { return transform.position; }
            set
            {
                Vector3 current = transform.position;
                transform.position = new Vector3(value.x, value.y, current.z);
            }
        }

        public bool IsSleeping()
        {
            return m_IsSleeping;
        }

        public bool IsAwake()
        {
            return !m_IsSleeping;
        }

        // A sleeping body stops: its velocity and pending forces are cleared (as Box2D does).
        public void Sleep()
        {
            m_IsSleeping = true;
            m_Velocity = Vector2.zero;
            m_AngularVelocity = 0f;
            m_TotalForce = Vector2.zero;
        }

        public void WakeUp()
        {
            m_IsSleeping = false;
        }

        // Only dynamic bodies take forces, as in Unity.
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            if (m_BodyType != RigidbodyType2D.Dynamic)
            {
                return;
            }

            m_IsSleeping = false;
            if (mode == ForceMode2D.Impulse)
            {
                m_Velocity += force / (m_Mass > 0f ? m_Mass : 1f);
            }
            else
            {
                m_TotalForce += force;
            }
        }
    }
}
