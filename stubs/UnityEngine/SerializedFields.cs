// Engine stand-in's rules for which fields Unity would serialize (used by Instantiate and the prefab loader).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        private const BindingFlags kDeclared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<Type, FieldInfo[]> s_Copyable = new Dictionary<Type, FieldInfo[]>();

        public static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        // Their fields are never copied or set.
        public static bool IsBookkeepingBase(Type type)
        {
            return type == typeof(object) || type == typeof(ValueType) || type == typeof(Object) || type == typeof(Component)
                || type == typeof(Behaviour) || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject);
        }

        // Every field of engine types (delegates aside), serialized fields of the others.
        public static FieldInfo[] Copyable(Type type)
        {
            FieldInfo[] fields;
            if (!s_Copyable.TryGetValue(type, out fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && !IsBookkeepingBase(t); t = t.BaseType)
                {
                    bool engine = IsEngineType(t);
                    list.AddRange(t.GetFields(kDeclared).Where(f => engine ? !typeof(Delegate).IsAssignableFrom(f.FieldType) : IsSerialized(f)));
                }
                fields = list.ToArray();
                s_Copyable[type] = fields;
            }
            return fields;
        }

        public static FieldInfo FindSettable(Type type, string name)
        {
            for (Type t = type; t != null && !IsBookkeepingBase(t); t = t.BaseType)
            {
                FieldInfo field = t.GetField(name, kDeclared);
                if (field != null && (field.IsPublic || field.IsDefined(typeof(SerializeField), false) || IsEngineType(t)))
                {
                    return field;
                }
            }
            return null;
        }

        public static bool IsSerialized(FieldInfo field)
        {
            return !field.IsInitOnly && !field.IsNotSerialized
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                && IsSerializableType(field.FieldType);
        }

        /// <summary>
        /// Unlike Unity, nested containers such as a List of Lists or an array of arrays pass this
        /// check, because each element type is checked again on its own.
        /// </summary>
        public static bool IsSerializableType(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || typeof(Object).IsAssignableFrom(type) || typeof(UnityEventBase).IsAssignableFrom(type)
                || (!typeof(Delegate).IsAssignableFrom(type) && !type.IsInterface && !type.IsPointer
                    && (type.IsArray ? type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType())
                        : IsList(type) ? IsSerializableType(type.GetGenericArguments()[0])
                        : type.IsValueType || (!type.IsAbstract && (type.Attributes & TypeAttributes.Serializable) != 0)));
        }

        public static bool IsList(Type type)
        {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        // Blank when there is no parameterless constructor.
        public static object CreateInstance(Type type)
        {
            if (type.IsValueType || type.GetConstructor(kDeclared & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                return Activator.CreateInstance(type, true);
            }
            object blank = RuntimeHelpers.GetUninitializedObject(type);
            Object engineObject = blank as Object;
            if ((object)engineObject != null)
            {
                engineObject.AssignNewInstanceId();
            }
            return blank;
        }
    }
}
