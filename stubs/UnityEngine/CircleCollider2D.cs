// Stand-in for UnityEngine's CircleCollider2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class CircleCollider2D : Collider2D
    {
        [SerializeField] private float m_Radius = 0.5f;

        public float radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        // The radius scaled by the larger of the object's x and y scale, as Unity does.
        internal float worldRadius
        {
            get
            {
                Vector3 scale = worldScale;
                return m_Radius * Math.Max(Math.Abs(scale.x), Math.Abs(scale.y));
            }
        }

        public override Bounds bounds
        {
            get
            {
                float diameter = worldRadius * 2f;
                return new Bounds(worldCenter, new Vector3(diameter, diameter, 0f));
            }
        }
    }
}
