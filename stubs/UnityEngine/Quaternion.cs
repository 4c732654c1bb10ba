// Stand-in for UnityEngine's Quaternion (engine stand-in, not the real engine).
using System;
using System.Globalization;

namespace UnityEngine
{
    // The rotation is kept as the euler angles it was made from (Unity's Z, then X, then Y order), so
    // eulerAngles reads back exactly what was set, normalized to [0, 360) as Unity does. The quaternion
    // components are derived from them; rotations made from components are converted back to euler angles.
    [Serializable]
    public struct Quaternion : IEquatable<Quaternion>
    {
        public const float kEpsilon = 1E-06f;

        private Vector3 m_Euler;

        public Quaternion(float x, float y, float z, float w)
        {
            m_Euler = ToEuler(x, y, z, w);
        }

        public static Quaternion identity
        {
            get { return new Quaternion { m_Euler = Vector3.zero }; }
        }

        public Vector3 eulerAngles
        {
            get { return new Vector3(Repeat360(m_Euler.x), Repeat360(m_Euler.y), Repeat360(m_Euler.z)); }
            set { m_Euler = value; }
        }

        public float x
        {
            get
            {
                double qx, qy, qz, qw;
                ToComponents(m_Euler, out qx, out qy, out qz, out qw);
                return (float)qx;
            }
        }

        public float y
        {
            get
            {
                double qx, qy, qz, qw;
                ToComponents(m_Euler, out qx, out qy, out qz, out qw);
                return (float)qy;
            }
        }

        public float z
        {
            get
            {
                double qx, qy, qz, qw;
                ToComponents(m_Euler, out qx, out qy, out qz, out qw);
                return (float)qz;
            }
        }

        public float w
        {
            get
            {
                double qx, qy, qz, qw;
                ToComponents(m_Euler, out qx, out qy, out qz, out qw);
                return (float)qw;
            }
        }

        public Quaternion normalized
        {
            get { return this; }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return new Quaternion { m_Euler = new Vector3(x, y, z) };
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { m_Euler = euler };
        }

        // Rotation of angle degrees about axis.
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 unit = axis.normalized;
            if (unit.sqrMagnitude == 0f)
            {
                return identity;
            }

            if (unit.x == 0f && unit.y == 0f)
            {
                return Euler(0f, 0f, unit.z > 0f ? angle : -angle);
            }

            double half = angle * Math.PI / 360.0;
            double s = Math.Sin(half);
            return FromComponents(unit.x * s, unit.y * s, unit.z * s, Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion rotation)
        {
            if (IsAboutZ(rotation))
            {
                return Euler(0f, 0f, -rotation.m_Euler.z);
            }

            double qx, qy, qz, qw;
            ToComponents(rotation.m_Euler, out qx, out qy, out qz, out qw);
            return FromComponents(-qx, -qy, -qz, qw);
        }

        public static float Dot(Quaternion a, Quaternion b)
        {
            double ax, ay, az, aw, bx, by, bz, bw;
            ToComponents(a.m_Euler, out ax, out ay, out az, out aw);
            ToComponents(b.m_Euler, out bx, out by, out bz, out bw);
            return (float)(ax * bx + ay * by + az * bz + aw * bw);
        }

        // Angle in degrees between the two rotations.
        public static float Angle(Quaternion a, Quaternion b)
        {
            float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
            return dot > 1f - kEpsilon ? 0f : (float)(Math.Acos(dot) * 2.0 * 180.0 / Math.PI);
        }

        // Spherical interpolation from a to b, t clamped to [0, 1].
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (IsAboutZ(a) && IsAboutZ(b))
            {
                float from = a.m_Euler.z;
                float change = Mathf.DeltaAngle(from, b.m_Euler.z);
                return Euler(0f, 0f, from + change * t);
            }

            double ax, ay, az, aw, bx, by, bz, bw;
            ToComponents(a.m_Euler, out ax, out ay, out az, out aw);
            ToComponents(b.m_Euler, out bx, out by, out bz, out bw);
            double dot = ax * bx + ay * by + az * bz + aw * bw;
            if (dot < 0.0)
            {
                bx = -bx;
                by = -by;
                bz = -bz;
                bw = -bw;
                dot = -dot;
            }

            double wa;
            double wb;
            if (dot > 0.9995)
            {
                wa = 1.0 - t;
                wb = t;
            }
            else
            {
                double theta = Math.Acos(dot);
                double sinTheta = Math.Sin(theta);
                wa = Math.Sin((1.0 - t) * theta) / sinTheta;
                wb = Math.Sin(t * theta) / sinTheta;
            }

            return FromComponents(ax * wa + bx * wb, ay * wa + by * wb, az * wa + bz * wb, aw * wa + bw * wb);
        }

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs)
        {
            if (IsAboutZ(lhs) && IsAboutZ(rhs))
            {
                return Euler(0f, 0f, lhs.m_Euler.z + rhs.m_Euler.z);
            }

            double ax, ay, az, aw, bx, by, bz, bw;
            ToComponents(lhs.m_Euler, out ax, out ay, out az, out aw);
            ToComponents(rhs.m_Euler, out bx, out by, out bz, out bw);
            double x;
            double y;
            double z;
            double w;
            Multiply(ax, ay, az, aw, bx, by, bz, bw, out x, out y, out z, out w);
            return FromComponents(x, y, z, w);
        }

        // Rotates the point by the rotation.
        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            if (IsAboutZ(rotation))
            {
                double angle = rotation.m_Euler.z * Math.PI / 180.0;
                double cos = Math.Cos(angle);
                double sin = Math.Sin(angle);
                return new Vector3((float)(point.x * cos - point.y * sin), (float)(point.x * sin + point.y * cos), point.z);
            }

            double qx, qy, qz, qw;
            ToComponents(rotation.m_Euler, out qx, out qy, out qz, out qw);
            // v' = v + w * t + q.xyz x t, with t = 2 * (q.xyz x v)
            double tx = 2.0 * (qy * point.z - qz * point.y);
            double ty = 2.0 * (qz * point.x - qx * point.z);
            double tz = 2.0 * (qx * point.y - qy * point.x);
            return new Vector3(
                (float)(point.x + qw * tx + (qy * tz - qz * ty)),
                (float)(point.y + qw * ty + (qz * tx - qx * tz)),
                (float)(point.z + qw * tz + (qx * ty - qy * tx)));
        }

        // Same rotation when the quaternions are (nearly) parallel, as in Unity.
        public static bool operator ==(Quaternion lhs, Quaternion rhs)
        {
            return Dot(lhs, rhs) > 1f - kEpsilon;
        }

        public static bool operator !=(Quaternion lhs, Quaternion rhs)
        {
            return !(lhs == rhs);
        }

        public override bool Equals(object other)
        {
            return other is Quaternion && Equals((Quaternion)other);
        }

        public bool Equals(Quaternion other)
        {
            return m_Euler.Equals(other.m_Euler);
        }

        public override int GetHashCode()
        {
            return m_Euler.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
        }

        private static bool IsAboutZ(Quaternion rotation)
        {
            return rotation.m_Euler.x == 0f && rotation.m_Euler.y == 0f;
        }

        private static float Repeat360(float angle)
        {
            float result = angle - (float)Math.Floor(angle / 360f) * 360f;
            if (result >= 360f || result < 0f)
            {
                result = 0f;
            }

            return result;
        }

        private static Quaternion FromComponents(double x, double y, double z, double w)
        {
            return new Quaternion { m_Euler = ToEuler(x, y, z, w) };
        }

        private static void Multiply(double ax, double ay, double az, double aw, double bx, double by, double bz, double bw,
            out double x, out double y, out double z, out double w)
        {
            x = aw * bx + ax * bw + ay * bz - az * by;
            y = aw * by - ax * bz + ay * bw + az * bx;
            z = aw * bz + ax * by - ay * bx + az * bw;
            w = aw * bw - ax * bx - ay * by - az * bz;
        }

        // Unity's order: rotate about z, then x, then y, so q = qy * qx * qz.
        private static void ToComponents(Vector3 euler, out double x, out double y, out double z, out double w)
        {
            double hx = euler.x * Math.PI / 360.0;
            double hy = euler.y * Math.PI / 360.0;
            double hz = euler.z * Math.PI / 360.0;
            double yx;
            double yy;
            double yz;
            double yw;
            Multiply(0.0, Math.Sin(hy), 0.0, Math.Cos(hy), Math.Sin(hx), 0.0, 0.0, Math.Cos(hx), out yx, out yy, out yz, out yw);
            Multiply(yx, yy, yz, yw, 0.0, 0.0, Math.Sin(hz), Math.Cos(hz), out x, out y, out z, out w);
        }

        private static Vector3 ToEuler(double x, double y, double z, double w)
        {
            double length = Math.Sqrt(x * x + y * y + z * z + w * w);
            if (length < 1E-12)
            {
                return Vector3.zero;
            }

            x /= length;
            y /= length;
            z /= length;
            w /= length;

            double sinX = Math.Max(-1.0, Math.Min(1.0, 2.0 * (w * x - y * z)));
            double ex = Math.Asin(sinX);
            double ey;
            double ez;
            if (Math.Abs(sinX) < 0.999999)
            {
                ey = Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y));
                ez = Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z));
            }
            else
            {
                ey = Math.Atan2(2.0 * (w * y - x * z), 1.0 - 2.0 * (y * y + z * z));
                ez = 0.0;
            }

            const double toDegrees = 180.0 / Math.PI;
            return new Vector3((float)(ex * toDegrees), (float)(ey * toDegrees), (float)(ez * toDegrees));
        }
    }
}
