// Stand-in for UnityEngine's ScriptableObject (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = CreateSilently(type);
            instance.SendCreated();
            return instance;
        }

        // Created without messages, for the loader and Instantiate which set fields first.
        internal static ScriptableObject CreateSilently(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw new ArgumentException("'" + type + "' is not a ScriptableObject type that can be created.");
            }
            return (ScriptableObject)Activator.CreateInstance(type, true);
        }

        internal void SendCreated()
        {
            Messages.Send(this, LifeMessage.Awake, null);
            Messages.Send(this, LifeMessage.OnEnable, null);
        }
    }
}
