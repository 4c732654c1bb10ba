using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A component singleton: S gives the registered instance, else the one in the scene, else a
    /// new GameObject named after the type with the component added. OnSingletonInit runs once
    /// per instance, when it becomes the instance.
    /// </summary>
    public class TMonoSingleton<T> : MonoBehaviour where T : TMonoSingleton<T>
    {
        protected static T m_Instance;

        private bool m_IsSingletonInit;

        public static T S
        {
            get
            {
                // A destroyed instance compares equal to null, so it is replaced.
                if (m_Instance == null)
                {
                    T instance = FindObjectOfType<T>();
                    if (instance == null)
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        // AddComponent runs Awake, which registers the new component.
                        instance = go.AddComponent<T>();
                    }

                    Register(instance);
                }

                return m_Instance;
            }
        }

        public virtual void OnSingletonInit()
        {
        }

        protected virtual void Awake()
        {
            if (m_Instance == null)
            {
                Register((T)this);
            }
        }

        private static void Register(T instance)
        {
            m_Instance = instance;
            if (!instance.m_IsSingletonInit)
            {
                instance.m_IsSingletonInit = true;
                instance.OnSingletonInit();
            }
        }
    }
}
