// Stand-in for UnityEngine's CircleCollider2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        internal float worldRadius
        {
            get
            {
                Vector3 scale = worldScale;
                return m_Radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }
    }
}
