// Stand-in for UnityEngine's Object (engine stand-in, not the real engine).
using System.Collections.Generic;
using System.Linq;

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
            set { m_Name = value ?? ""; }
        }

        internal virtual string GetName()
        {
            return m_Name;
        }

        internal void AssignNewInstanceId()
        {
            m_InstanceId = ++s_NextInstanceId;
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

        // A destroyed object equals null.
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

        // Takes effect at once.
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

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindLive<T>().FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindLive<T>().ToArray();
        }

        /// <summary>
        /// Only components on live, active GameObjects are searched, so a ScriptableObject or a
        /// GameObject itself is never found, though Unity's FindObjectsOfType returns such loaded
        /// objects.
        /// </summary>
        internal static IEnumerable<T> FindLive<T>()
        {
            return GameObject.s_Live.ToArray().Where(go => !go.m_Destroyed && go.activeInHierarchy)
                .SelectMany(go => go.ComponentList.OfType<T>());
        }
    }
}
