// Stand-in for UnityEngine's Object (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        private static int s_NextInstanceId;

        private int m_InstanceId;
        private string m_Name = "";
        internal bool m_Destroyed;
        internal bool m_Destroying;

        public Object()
        {
            AssignNewInstanceId();
        }

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal virtual void SetName(string value)
        {
            m_Name = value ?? "";
        }

        internal void AssignNewInstanceId()
        {
            m_InstanceId = ++s_NextInstanceId;
        }

        public int GetInstanceID()
        {
            return m_InstanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object otherObject = other as Object;
            if ((object)otherObject == null && other != null)
            {
                return false;
            }
            return CompareBaseObjects(this, otherObject);
        }

        public override int GetHashCode()
        {
            return m_InstanceId;
        }

        public static bool operator ==(Object x, Object y)
        {
            return CompareBaseObjects(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !CompareBaseObjects(x, y);
        }

        public static implicit operator bool(Object exists)
        {
            return !CompareBaseObjects(exists, null);
        }

        // Unity's rule: a destroyed object equals null; two live objects are equal only when they are the same object.
        private static bool CompareBaseObjects(Object lhs, Object rhs)
        {
            bool lhsNull = (object)lhs == null;
            bool rhsNull = (object)rhs == null;
            if (lhsNull && rhsNull)
            {
                return true;
            }
            if (rhsNull)
            {
                return lhs.m_Destroyed;
            }
            if (lhsNull)
            {
                return rhs.m_Destroyed;
            }
            return ReferenceEquals(lhs, rhs);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)ObjectCopier.Copy(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)ObjectCopier.Copy(original, parent, true);
        }

        public static Object Instantiate(Object original)
        {
            return ObjectCopier.Copy(original, null, false);
        }

        // Takes effect at once (the contract's simplification of Unity's end-of-frame destroy).
        public static void Destroy(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed)
            {
                return;
            }
            GameObject gameObject = obj as GameObject;
            if ((object)gameObject != null)
            {
                gameObject.DestroyGameObject();
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component component = obj as Component;
            if ((object)component != null)
            {
                component.DestroyComponent();
                return;
            }
            ScriptableObject scriptable = obj as ScriptableObject;
            if ((object)scriptable != null)
            {
                Messages.Send(scriptable, LifeMessage.OnDisable, null);
                Messages.Send(scriptable, LifeMessage.OnDestroy, null);
            }
            obj.m_Destroyed = true;
        }

        public static void DestroyImmediate(Object obj)
        {
            Destroy(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (Object found in FindLive(typeof(T), true))
            {
                return (T)found;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> result = new List<T>();
            foreach (Object found in FindLive(typeof(T), false))
            {
                result.Add((T)found);
            }
            return result.ToArray();
        }

        // Live scene objects only (templates and inactive objects are left out), in creation order.
        private static IEnumerable<Object> FindLive(Type type, bool firstOnly)
        {
            foreach (GameObject go in GameObject.s_Live.ToArray())
            {
                if (go.m_Destroyed || !go.activeInHierarchy)
                {
                    continue;
                }
                if (type.IsInstanceOfType(go))
                {
                    yield return go;
                    if (firstOnly)
                    {
                        yield break;
                    }
                    continue;
                }
                foreach (Component component in go.ComponentList)
                {
                    if (type.IsInstanceOfType(component))
                    {
                        yield return component;
                        if (firstOnly)
                        {
                            yield break;
                        }
                    }
                }
            }
        }
    }
}
