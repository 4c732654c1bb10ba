// Stand-in for UnityEngine's Transform (engine stand-in, not the real engine).
using System.Collections.Generic;

namespace UnityEngine
{
    // Rotation does not move children.
    public class Transform : Component
    {
        private Transform m_Parent;
        private readonly List<Transform> m_Children = new List<Transform>();
        internal Vector3 m_LocalPosition;
        internal Quaternion m_LocalRotation = Quaternion.identity;
        internal Vector3 m_LocalScale = new Vector3(1f, 1f, 1f);

        internal Transform()
        {
        }

        /// <summary>
        /// Read-only in this stub; in Unity, parent can also be assigned, which acts like
        /// SetParent(parent).
        /// </summary>
        public Transform parent { get { return m_Parent; } }

        public int childCount { get { return m_Children.Count; } }

        public Transform GetChild(int index)
        {
            return m_Children[index];
        }

        public Vector3 localPosition
        {
            get { return m_LocalPosition; }
            set { m_LocalPosition = value; }
        }

        public Vector3 position
        {
            get { return (object)m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
            set
            {
                if ((object)m_Parent == null)
                {
                    m_LocalPosition = value;
                    return;
                }
                Vector3 scale = m_Parent.lossyScale;
                Vector3 origin = m_Parent.position;
                m_LocalPosition = new Vector3(Divide(value.x - origin.x, scale.x), Divide(value.y - origin.y, scale.y),
                    Divide(value.z - origin.z, scale.z));
            }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        /// <summary>
        /// Each axis of the parent's lossy scale is multiplied by the matching local axis, ignoring
        /// rotation; Unity's lossyScale also accounts for rotated parents.
        /// </summary>
        public Vector3 lossyScale
        {
            get
            {
                if ((object)m_Parent == null)
                {
                    return m_LocalScale;
                }
                Vector3 parentScale = m_Parent.lossyScale;
                return new Vector3(parentScale.x * m_LocalScale.x, parentScale.y * m_LocalScale.y, parentScale.z * m_LocalScale.z);
            }
        }

        public Quaternion localRotation
        {
            get { return m_LocalRotation; }
            set { m_LocalRotation = value; }
        }

        public Quaternion rotation
        {
            get { return (object)m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
            set { m_LocalRotation = (object)m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } }

        public void Rotate(Vector3 eulers)
        {
            m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulers);
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            Vector3 scale = lossyScale;
            Vector3 origin = this.position;
            return new Vector3(origin.x + scale.x * position.x, origin.y + scale.y * position.y, origin.z + scale.z * position.z);
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if ((object)parent == (object)m_Parent || m_Destroyed)
            {
                return;
            }
            for (Transform t = parent; (object)t != null; t = t.m_Parent)
            {
                if ((object)t == this)
                {
                    Debug.LogError("SetParent: '" + name + "' cannot be parented under its own child.");
                    return;
                }
            }
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            AttachTo(parent);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
                Vector3 parentScale = (object)parent == null ? new Vector3(1f, 1f, 1f) : parent.lossyScale;
                m_LocalScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y),
                    Divide(worldScale.z, parentScale.z));
            }
            if (gameObject.m_Live)
            {
                gameObject.SyncTree();
            }
        }

        internal void AttachTo(Transform parent)
        {
            DetachFromParent();
            m_Parent = parent;
            if ((object)parent != null)
            {
                parent.m_Children.Add(this);
            }
        }

        internal void DetachFromParent()
        {
            if ((object)m_Parent != null)
            {
                m_Parent.m_Children.Remove(this);
                m_Parent = null;
            }
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                current = current.m_Children.Find(child => child.name == part);
                if ((object)current == null)
                {
                    return null;
                }
            }
            return current;
        }

        public Transform FindChild(string path)
        {
            return Find(path);
        }

        private static float Divide(float value, float by)
        {
            return by == 0f ? 0f : value / by;
        }
    }
}
