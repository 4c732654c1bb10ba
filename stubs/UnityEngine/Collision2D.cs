// Stand-in for UnityEngine's Collision2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class Collision2D
    {
        private GameObject m_GameObject;
        private Rigidbody2D m_Rigidbody;

        public Collision2D(GameObject gameObject)
        {
            m_GameObject = gameObject;
            if (gameObject != null)
            {
                Collider2D collider = gameObject.GetComponent<Collider2D>();
                // Takes the first Collider2D's body; Unity uses the collider actually hit.
                m_Rigidbody = collider != null ? collider.attachedRigidbody : gameObject.GetComponent<Rigidbody2D>();
            }
        }

        public GameObject gameObject { get { return m_GameObject; } }

        public Rigidbody2D rigidbody { get { return m_Rigidbody; } }
    }
}
