// Stand-in for UnityEngine's Collider2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Keeps its values; contacts are not detected (the host raises OnCollisionEnter2D / OnTriggerEnter2D itself).
    public class Collider2D : Behaviour
    {
        [SerializeField] private bool m_IsTrigger;
        [SerializeField] private Vector2 m_Offset;

        public bool isTrigger
        {
            get { return m_IsTrigger; }
            set { m_IsTrigger = value; }
        }

        public Vector2 offset
        {
            get { return m_Offset; }
            set { m_Offset = value; }
        }

        // The Rigidbody2D on this object or the nearest parent that has one.
        public Rigidbody2D attachedRigidbody
        {
            get
            {
                Transform current = transform;
                while (current != null)
                {
                    Rigidbody2D body = current.GetComponent<Rigidbody2D>();
                    if (body != null)
                    {
                        return body;
                    }

                    current = current.parent;
                }

                return null;
            }
        }

        // World-space box around the shape; a bare collider is a point at its offset.
        public virtual Bounds bounds
        {
            get { return new Bounds(worldCenter, Vector3.zero); }
        }

        // The offset scaled by the object's scale, added to its world position.
        internal Vector3 worldCenter
        {
            get
            {
                Vector3 scale = worldScale;
                Vector3 position = transform.position;
                return new Vector3(position.x + m_Offset.x * scale.x, position.y + m_Offset.y * scale.y, position.z);
            }
        }

        // The object's world scale (rotation is not applied, as in the Transform stand-in).
        internal Vector3 worldScale
        {
            get { return transform.lossyScale; }
        }
    }
}
