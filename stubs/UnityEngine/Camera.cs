// Stand-in for UnityEngine's Camera (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // Maps between screen pixels (Screen.width x Screen.height, origin bottom-left) and the world, looking along
    // its transform's forward axis from its position: orthographic by default (a 2D game's camera).
    public class Camera : Behaviour
    {
        [SerializeField] private bool m_Orthographic = true;
        [SerializeField] private float m_OrthographicSize = 5f;
        [SerializeField] private float m_FieldOfView = 60f;
        [SerializeField] private float m_NearClipPlane = 0.3f;
        [SerializeField] private float m_FarClipPlane = 1000f;
        [SerializeField] private float m_Depth;
        [SerializeField] private Color m_BackgroundColor = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0f);

        // The first enabled camera on an active object (the stand-in has no tags).
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>();
                for (int i = 0; i < cameras.Length; i++)
                {
                    if (cameras[i] != null && cameras[i].enabled)
                    {
                        return cameras[i];
                    }
                }

                return null;
            }
        }

        public bool orthographic
        {
            get { return m_Orthographic; }
            set { m_Orthographic = value; }
        }

        // Half the height of the view in world units.
        public float orthographicSize
        {
            get { return m_OrthographicSize; }
            set { m_OrthographicSize = value; }
        }

        // Vertical field of view in degrees (perspective cameras).
        public float fieldOfView
        {
            get { return m_FieldOfView; }
            set { m_FieldOfView = value; }
        }

        public float nearClipPlane
        {
            get { return m_NearClipPlane; }
            set { m_NearClipPlane = value; }
        }

        public float farClipPlane
        {
            get { return m_FarClipPlane; }
            set { m_FarClipPlane = value; }
        }

        public float depth
        {
            get { return m_Depth; }
            set { m_Depth = value; }
        }

        public Color backgroundColor
        {
            get { return m_BackgroundColor; }
            set { m_BackgroundColor = value; }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        // position.x/y are pixels; position.z is the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfHeight = HalfHeightAt(position.z);
            float halfWidth = halfHeight * aspect;
            float u = Screen.width > 0 ? position.x / Screen.width * 2f - 1f : 0f;
            float v = Screen.height > 0 ? position.y / Screen.height * 2f - 1f : 0f;
            Vector3 local = new Vector3(u * halfWidth, v * halfHeight, position.z);
            return transform.position + transform.rotation * local;
        }

        // Returns pixels in x/y and the distance in front of the camera in z.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfHeight = HalfHeightAt(local.z);
            float halfWidth = halfHeight * aspect;
            float u = halfWidth != 0f ? local.x / halfWidth : 0f;
            float v = halfHeight != 0f ? local.y / halfHeight : 0f;
            return new Vector3((u + 1f) * 0.5f * Screen.width, (v + 1f) * 0.5f * Screen.height, local.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            float x = Screen.width > 0 ? position.x / Screen.width : 0f;
            float y = Screen.height > 0 ? position.y / Screen.height : 0f;
            return new Vector3(x, y, position.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return ScreenToViewportPoint(screen);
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
