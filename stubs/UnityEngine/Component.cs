// Stand-in for UnityEngine's Component (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        /// <summary>
        /// Still returns the object after destruction, where Unity throws
        /// MissingReferenceException.
        /// </summary>
        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        internal override string GetName()
        {
            return (object)m_GameObject == null ? base.GetName() : m_GameObject.name;
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal void DestroyComponent()
        {
            if (m_Destroyed || m_Destroying)
            {
                return;
            }
            m_Destroying = true;
            MonoBehaviour behaviour = this as MonoBehaviour;
            if ((object)behaviour != null)
            {
                behaviour.SyncState();
                behaviour.SendDestroy();
            }
            m_GameObject.DetachComponent(this);
            m_Destroyed = true;
        }
    }
}
