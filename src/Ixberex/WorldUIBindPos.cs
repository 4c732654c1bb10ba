using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A UI object placed at a fixed world position plus an offset. It is placed again in
    /// LateUpdate after either changes, so tweens may move it in between.
    /// </summary>
    public class WorldUIBindPos : MonoBehaviour
    {
        [SerializeField]
        private Vector3 m_FollowPosition;

        [SerializeField]
        private Vector3 m_WorldOffset;

        private bool m_IsDirty = true;

        public Vector3 followPosition
        {
            set
            {
                m_FollowPosition = value;
                m_IsDirty = true;
            }
        }

        public Vector3 worldOffset
        {
            set
            {
                m_WorldOffset = value;
                m_IsDirty = true;
            }
        }

        public void LateUpdate()
        {
            if (!m_IsDirty)
            {
                return;
            }

            m_IsDirty = false;
            transform.position = m_FollowPosition + m_WorldOffset;
        }
    }
}
