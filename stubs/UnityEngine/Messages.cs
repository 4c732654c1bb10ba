// Engine stand-in's message sender: finds life-cycle methods by name as Unity's player does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly string[] s_Names = Enum.GetNames(typeof(LifeMessage));
        private static readonly Dictionary<Type, MethodInfo[]> s_Cache = new Dictionary<Type, MethodInfo[]>();

        public static void Send(Object target, LifeMessage message, object argument)
        {
            MethodInfo method = Lookup(target.GetType())[(int)message];
            if (method == null)
            {
                return;
            }
            object[] args = method.GetParameters().Length == 1 ? new object[] { argument } : null;
            try
            {
                // A Start that returns IEnumerator is invoked but its result is dropped, so its
                // body never runs; Unity runs such a Start as a coroutine.
                method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("Exception in " + target.GetType().FullName + "." + s_Names[(int)message] + ": " + e);
            }
        }

        // Most-derived declaration wins, whatever its access level.
        private static MethodInfo[] Lookup(Type type)
        {
            MethodInfo[] methods;
            if (s_Cache.TryGetValue(type, out methods))
            {
                return methods;
            }
            methods = new MethodInfo[s_Names.Length];
            for (int i = 0; i < s_Names.Length; i++)
            {
                bool takesBool = i == (int)LifeMessage.OnApplicationFocus || i == (int)LifeMessage.OnApplicationPause;
                for (Type t = type; methods[i] == null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    methods[i] = FindDeclared(t, s_Names[i], takesBool);
                }
            }
            s_Cache[type] = methods;
            return methods;
        }

        private static MethodInfo FindDeclared(Type type, string name, bool takesBool)
        {
            return type.GetMethods(kFlags).FirstOrDefault(m => m.Name == name && !m.IsGenericMethodDefinition && (takesBool
                ? m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType == typeof(bool) : m.GetParameters().Length == 0));
        }
    }
}
