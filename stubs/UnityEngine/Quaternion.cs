// Stand-in for UnityEngine's Quaternion (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // About the z axis only (a 2D game).
    public struct Quaternion
    {
        private float m_Z;

        /// <summary>
        /// Here a default Quaternion is the identity, whereas Unity's default has all four
        /// components zero, which is not a valid rotation.
        /// </summary>
        public static Quaternion identity { get { return new Quaternion(); } }

        public Vector3 eulerAngles
        {
            get
            {
                float z = m_Z - (float)Math.Floor(m_Z / 360f) * 360f;
                return new Vector3(0f, 0f, z >= 360f || z < 0f ? 0f : z);
            }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            if (x != 0f || y != 0f)
            {
                throw new NotSupportedException("The engine stand-in rotates about the z axis only.");
            }
            return new Quaternion { m_Z = z };
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            return new Quaternion { m_Z = -rotation.m_Z };
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            return new Quaternion { m_Z = lhs.m_Z + rhs.m_Z };
        }

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            double angle = rotation.m_Z * Math.PI / 180.0;
            double cos = Math.Cos(angle);
            double sin = Math.Sin(angle);
            return new Vector3((float)(point.x * cos - point.y * sin), (float)(point.x * sin + point.y * cos), point.z);
        }
    }
}
