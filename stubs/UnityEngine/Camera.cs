// Stand-in for UnityEngine's Camera (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;

        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        // z: the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            float u = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
            float v = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
            Vector3 local = new Vector3(u * halfWidth, v * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        private float HalfHeightAt(float distance)
        {
            if (m_Orthographic)
            {
                return m_OrthographicSize;
            }
            return distance * (float)Math.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
        }
    }
}
