// Stand-in for UnityEngine's BoxCollider2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class BoxCollider2D : Collider2D
    {
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Bounds bounds
        {
            get
            {
                Vector3 scale = worldScale;
                return new Bounds(worldCenter, new Vector3(Math.Abs(m_Size.x * scale.x), Math.Abs(m_Size.y * scale.y), 0f));
            }
        }
    }
}
