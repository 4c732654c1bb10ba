// Stand-in for UnityEngine's Collision2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    // What OnCollisionEnter2D receives: the other object of the contact with its collider and body.
    // The stand-in detects no contacts; the host makes one with the constructor and sends it.
    public class Collision2D
    {
        private GameObject m_GameObject;
        private Collider2D m_Collider;
        private Rigidbody2D m_Rigidbody;

        // A contact with gameObject: its collider and its (or its parent's) Rigidbody2D are taken from it.
        public Collision2D(GameObject gameObject)
        {
            m_GameObject = gameObject;
            if (gameObject != null)
            {
                m_Collider = gameObject.GetComponent<Collider2D>();
                m_Rigidbody = m_Collider != null ? m_Collider.attachedRigidbody : gameObject.GetComponent<Rigidbody2D>();
            }
        }

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Collider2D collider
        {
            get { return m_Collider; }
        }

        public Rigidbody2D rigidbody
        {
            get { return m_Rigidbody; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.transform : null; }
        }

        // The other body's velocity (the receiving side is not known to the stand-in).
        public Vector2 relativeVelocity
        {
            get { return m_Rigidbody != null ? m_Rigidbody.velocity : Vector2.zero; }
        }
    }
}
