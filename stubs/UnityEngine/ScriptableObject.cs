// Stand-in for UnityEngine's ScriptableObject (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        // No messages yet: the fields are set first.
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
