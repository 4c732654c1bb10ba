// Engine stand-in's Instantiate: deep copy of a GameObject tree (references into the tree remapped), or of an asset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    internal static class ObjectCopier
    {
        private const int kMaxDepth = 10;
        private static readonly Dictionary<Type, FieldInfo[]> s_StructRefFields = new Dictionary<Type, FieldInfo[]>();

        public static Object Copy(Object original, Transform parent, bool useParent)
        {
            if ((object)original == null || original.m_Destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject sourceRoot = original as GameObject;
            if ((object)sourceRoot == null && original is Component)
            {
                sourceRoot = ((Component)original).gameObject;
            }
            if ((object)sourceRoot == null)
            {
                return CopyAsset(original, map);
            }

            var pairs = new List<(Component source, Component copy)>();
            GameObject root = CopyTree(sourceRoot, map, pairs);
            root.name = sourceRoot.name + "(Clone)";
            if (useParent && (object)parent != null)
            {
                root.transform.AttachTo(parent);
            }
            else
            {
                root.transform.m_LocalPosition = sourceRoot.transform.position;
                root.transform.m_LocalRotation = sourceRoot.transform.rotation;
            }
            foreach (var pair in pairs)
            {
                CopyFields(pair.source, pair.copy, map, 0);
                if (pair.source is Behaviour)
                {
                    ((Behaviour)pair.copy).m_Enabled = ((Behaviour)pair.source).m_Enabled;
                }
            }

            bool live = (object)root.transform.parent == null || root.transform.parent.gameObject.m_Live;
            if (live)
            {
                List<GameObject> tree = root.CollectTree();
                foreach (GameObject go in tree)
                {
                    go.MakeLive();
                }
                root.SyncTree();
            }
            return map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.SetActiveSilently(source.activeSelf);
            copy.layer = source.layer;
            Transform from = source.transform;
            Transform to = copy.transform;
            to.m_LocalPosition = from.m_LocalPosition;
            to.m_LocalRotation = from.m_LocalRotation;
            to.m_LocalScale = from.m_LocalScale;
            map[source] = copy;
            map[from] = to;
            foreach (Component component in source.ComponentList)
            {
                if (component is Transform)
                {
                    continue;
                }
                Component made = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.AttachComponent(made);
                map[component] = made;
                pairs.Add((component, made));
            }
            for (int i = 0; i < from.childCount; i++)
            {
                GameObject child = CopyTree(from.GetChild(i).gameObject, map, pairs);
                child.transform.AttachTo(to);
            }
            return copy;
        }

        private static Object CopyAsset(Object original, Dictionary<Object, Object> map)
        {
            Object copy = (Object)SerializedFields.CreateInstance(original.GetType());
            CopyFields(original, copy, map, 0);
            copy.name = original.name + "(Clone)";
            (copy as ScriptableObject)?.SendCreated();
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo field in SerializedFields.Copyable(source.GetType()))
            {
                object value = field.GetValue(source);
                if (value == null && typeof(UnityEventBase).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                field.SetValue(target, CopyValue(value, map, depth));
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object engineObject = value as Object;
            if ((object)engineObject != null)
            {
                Object mapped;
                return map.TryGetValue(engineObject, out mapped) ? mapped : engineObject;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is Delegate || depth >= kMaxDepth)
            {
                return value;
            }
            // A UnityEvent field comes out as a new, empty event, so listeners set up on the
            // source are not carried over, whereas Unity's Instantiate copies an event's
            // persistent listeners.
            if (value is UnityEventBase)
            {
                return Activator.CreateInstance(type, true);
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                Type elementType = type.GetElementType();
                if (!elementType.IsPrimitive && !elementType.IsEnum && type.GetArrayRank() == 1)
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                    }
                }
                return copy;
            }
            if (SerializedFields.IsList(type))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value)
                {
                    list.Add(CopyValue(item, map, depth + 1));
                }
                return list;
            }
            if (type.IsValueType)
            {
                return CopyStruct(value, type, map, depth);
            }
            if (SerializedFields.IsEngineType(type) || (type.Attributes & TypeAttributes.Serializable) != 0)
            {
                object copy = SerializedFields.CreateInstance(type);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return value;
        }

        // References held by a struct are remapped.
        private static object CopyStruct(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            FieldInfo[] refFields;
            if (!s_StructRefFields.TryGetValue(type, out refFields))
            {
                refFields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Where(f =>
                    !f.FieldType.IsPrimitive && !f.FieldType.IsEnum && f.FieldType != typeof(string) && f.FieldType != type).ToArray();
                s_StructRefFields[type] = refFields;
            }
            foreach (FieldInfo field in refFields)
            {
                field.SetValue(value, CopyValue(field.GetValue(value), map, depth + 1));
            }
            return value;
        }
    }
}
