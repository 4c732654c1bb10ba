// Stand-in for UnityEngine's Collider2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    // No contacts are detected: the host raises them.
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } }

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform current = transform; current != null; current = current.parent)
                {
                    Rigidbody2D body = current.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }
                }
                return null;
            }
        }

        internal Vector3 worldCenter { get { return transform.position; } }

        internal Vector3 worldScale { get { return transform.lossyScale; } }
    }
}
