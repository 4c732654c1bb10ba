// Stand-in for UnityEngine's GameObject (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        // Scene objects (not templates) in creation order.
        internal static readonly List<GameObject> s_Live = new List<GameObject>();

        private readonly List<Component> m_Components = new List<Component>();
        private readonly Transform m_Transform;
        private bool m_ActiveSelf = true;
        private int m_Layer;
        internal bool m_Live;

        public GameObject(string name)
            : this(name, true)
        {
        }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            m_Transform = new Transform();
            AttachComponent(m_Transform);
            if (live)
            {
                MakeLive();
            }
        }

        internal List<Component> ComponentList { get { return m_Components; } }

        public Transform transform { get { return m_Transform; } }

        public int layer
        {
            get { return m_Layer; }
            // Stores any int, while Unity accepts only layers 0 to 31 and logs an error for
            // others.
            set { m_Layer = value; }
        }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get
            {
                if (!m_ActiveSelf)
                {
                    return false;
                }
                Transform parent = m_Transform.parent;
                return (object)parent == null || parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            m_ActiveSelf = value;
            if (m_Live)
            {
                SyncTree();
            }
        }

        internal void SetActiveSilently(bool value)
        {
            m_ActiveSelf = value;
        }

        internal void MakeLive()
        {
            if (!m_Live)
            {
                m_Live = true;
                s_Live.Add(this);
            }
        }

        // Sends the subtree the Awake/OnEnable/OnDisable its state calls for.
        internal void SyncTree()
        {
            foreach (MonoBehaviour behaviour in Behaviours(CollectTree()))
            {
                behaviour.SyncState();
            }
        }

        private static IEnumerable<MonoBehaviour> Behaviours(List<GameObject> tree)
        {
            return tree.SelectMany(go => go.m_Components.ToArray().OfType<MonoBehaviour>());
        }

        internal List<GameObject> CollectTree()
        {
            List<GameObject> result = new List<GameObject>();
            CollectTree(result);
            return result;
        }

        private void CollectTree(List<GameObject> result)
        {
            result.Add(this);
            for (int i = 0; i < m_Transform.childCount; i++)
            {
                m_Transform.GetChild(i).gameObject.CollectTree(result);
            }
        }

        internal void AttachComponent(Component component)
        {
            component.m_GameObject = this;
            m_Components.Add(component);
        }

        internal void DetachComponent(Component component)
        {
            m_Components.Remove(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                Debug.LogError("AddComponent on a destroyed GameObject '" + name + "'.");
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_Transform;
            }
            if (componentType == null || !typeof(Component).IsAssignableFrom(componentType) || componentType.IsAbstract)
            {
                Debug.LogError("AddComponent: '" + componentType + "' is not a component type that can be added.");
                return null;
            }
            // RequireComponent is not honoured here, so no required components are added as Unity
            // adds them.
            Component component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (m_Live && (object)behaviour != null)
            {
                behaviour.SyncState();
            }
            return component;
        }

        public T GetComponent<T>()
        {
            Component component = GetComponent(typeof(T));
            return (object)component == null ? default(T) : (T)(object)component;
        }

        public Component GetComponent(Type type)
        {
            return m_Components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T[] GetComponents<T>()
        {
            return m_Components.OfType<T>().ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] found = GetComponentsInChildren<T>(includeInactive);
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return CollectTree().Where(go => includeInactive || go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToArray();
        }

        // OnDisable for the whole subtree, then OnDestroy.
        internal void DestroyGameObject()
        {
            if (m_Destroyed || m_Destroying)
            {
                return;
            }
            List<GameObject> tree = CollectTree();
            foreach (GameObject go in tree)
            {
                go.m_Destroying = true;
            }
            foreach (MonoBehaviour behaviour in Behaviours(tree))
            {
                behaviour.SyncState();
            }
            foreach (MonoBehaviour behaviour in Behaviours(tree))
            {
                behaviour.SendDestroy();
            }
            m_Transform.DetachFromParent();
            foreach (GameObject go in tree)
            {
                foreach (Component component in go.m_Components)
                {
                    component.m_Destroyed = true;
                }
                go.m_Destroyed = true;
                if (go.m_Live)
                {
                    go.m_Live = false;
                    s_Live.Remove(go);
                }
            }
        }
    }
}
