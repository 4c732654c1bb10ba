// Engine stand-in's message sender: finds life-cycle methods by name as Unity's player does.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private const BindingFlags kFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly string[] s_Names = Enum.GetNames(typeof(LifeMessage));
        private static readonly Dictionary<Type, MethodInfo[]> s_Cache = new Dictionary<Type, MethodInfo[]>();

        // An exception is logged and swallowed.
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
                for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
                {
                    MethodInfo found = FindDeclared(t, s_Names[i], takesBool);
                    if (found != null)
                    {
                        methods[i] = found;
                        break;
                    }
                }
            }
            s_Cache[type] = methods;
            return methods;
        }

        private static MethodInfo FindDeclared(Type type, string name, bool takesBool)
        {
            foreach (MethodInfo method in type.GetMethods(kFlags))
            {
                if (method.Name != name || method.IsGenericMethodDefinition)
                {
                    continue;
                }
                ParameterInfo[] parameters = method.GetParameters();
                if (takesBool ? parameters.Length == 1 && parameters[0].ParameterType == typeof(bool) : parameters.Length == 0)
                {
                    return method;
                }
            }
            return null;
        }
    }
}
