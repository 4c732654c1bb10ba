// Stand-in for UnityEngine's Camera (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;

        /// <summary>
        /// Here aspect is always the screen's width over its height and cannot be set; in Unity it
        /// can be assigned, and by default it follows the camera's viewport rect.
        /// </summary>
        public float aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float u = position.x / Screen.width * 2f - 1f;
            float v = position.y / Screen.height * 2f - 1f;
            Vector3 local = new Vector3(u * (halfHeight * aspect), v * halfHeight, position.z);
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
