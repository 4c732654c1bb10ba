using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A UI object that follows a transform, plus an offset, each LateUpdate. It stays where it
    /// is once the target is gone.
    /// </summary>
    public class WorldUIBindTransform : MonoBehaviour
    {
        [SerializeField]
        private Transform m_FollowTransform;

        [SerializeField]
        private Vector3 m_WorldOffset;

        public Transform followTransform
        {
            set
            {
                m_FollowTransform = value;
                LateUpdate();
            }
        }

        public Vector3 worldOffset
        {
            set
            {
                m_WorldOffset = value;
                LateUpdate();
            }
        }

        public void LateUpdate()
        {
            if (m_FollowTransform == null)
            {
                return;
            }

            transform.position = m_FollowTransform.position + m_WorldOffset;
        }
    }
}
