// Engine stand-in's reader of the plain prefab / ScriptableObject JSON files that Resources loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        // Fields are set once the whole tree exists.
        public static GameObject LoadPrefab(JsonElement json, string path)
        {
            var pending = new List<(Component component, JsonElement fields)>();
            GameObject root = BuildObject(json, path, pending);
            foreach (var item in pending)
            {
                SetMembers(item.component, item.fields, path, root);
            }
            return root;
        }

        public static ScriptableObject LoadScriptableObject(JsonElement json, string path)
        {
            Type type = FindType(json.GetProperty("type").GetString(), path);
            if (!typeof(ScriptableObject).IsAssignableFrom(type))
            {
                throw Error(path, "'" + type.FullName + "' is not a ScriptableObject.");
            }
            ScriptableObject asset = ScriptableObject.CreateSilently(type);
            asset.name = Path.GetFileName(path);
            JsonElement fields;
            if (json.TryGetProperty("fields", out fields))
            {
                SetMembers(asset, fields, path, null);
            }
            asset.SendCreated();
            return asset;
        }

        private static GameObject BuildObject(JsonElement node, string path, List<(Component, JsonElement)> pending)
        {
            JsonElement nameElement;
            string name = node.TryGetProperty("name", out nameElement) ? nameElement.GetString() : "GameObject";
            GameObject go = new GameObject(name, false);
            foreach (JsonProperty property in node.EnumerateObject())
            {
                JsonElement value = property.Value;
                switch (property.Name)
                {
                    case "name":
                        break;
                    case "active":
                        go.SetActiveSilently(value.GetBoolean());
                        break;
                    case "layer":
                        go.layer = value.GetInt32();
                        break;
                    // Only position and scale are read, so every loaded object keeps its starting
                    // rotation, whereas Unity prefabs store each object's rotation.
                    case "position":
                        go.transform.m_LocalPosition = (Vector3)ConvertValue(typeof(Vector3), value, path, null);
                        break;
                    case "scale":
                        go.transform.m_LocalScale = (Vector3)ConvertValue(typeof(Vector3), value, path, null);
                        break;
                    case "components":
                        foreach (JsonElement entry in value.EnumerateArray())
                        {
                            AddComponent(go, entry, path, pending);
                        }
                        break;
                    case "children":
                        foreach (JsonElement child in value.EnumerateArray())
                        {
                            BuildObject(child, path, pending).transform.AttachTo(go.transform);
                        }
                        break;
                    default:
                        Debug.LogWarning("Prefab '" + path + "': key '" + property.Name + "' of '" + name + "' is not known; ignored.");
                        break;
                }
            }
            return go;
        }

        private static void AddComponent(GameObject go, JsonElement entry, string path, List<(Component, JsonElement)> pending)
        {
            Type type = FindType(entry.GetProperty("type").GetString(), path);
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                throw Error(path, "'" + type.FullName + "' is not a component type.");
            }
            Component component = go.transform;
            if (type != typeof(Transform))
            {
                component = (Component)Activator.CreateInstance(type, true);
                go.AttachComponent(component);
            }
            JsonElement fields;
            if (entry.TryGetProperty("fields", out fields))
            {
                pending.Add((component, fields));
            }
        }

        private static void SetMembers(object target, JsonElement fields, string path, GameObject root)
        {
            Type type = target.GetType();
            foreach (JsonProperty property in fields.EnumerateObject())
            {
                try
                {
                    FieldInfo field = SerializedFields.FindSettable(type, property.Name);
                    if (field == null)
                    {
                        throw Error(path, type.FullName + " has no serialized field '" + property.Name + "'.");
                    }
                    field.SetValue(target, ConvertValue(field.FieldType, property.Value, path, root));
                }
                catch (InvalidDataException)
                {
                    throw;
                }
                catch (Exception e)
                {
                    throw new InvalidDataException("Prefab '" + path + "': " + type.FullName + "." + property.Name + ": " + e.Message, e);
                }
            }
        }

        private static object ConvertValue(Type type, JsonElement value, string path, GameObject root)
        {
            if (type == typeof(string))
            {
                return value.GetString();
            }
            if (type == typeof(bool))
            {
                return value.GetBoolean();
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value.GetString(), true);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                if (value.ValueKind == JsonValueKind.String)
                {
                    return Convert.ChangeType(value.GetString(), type, CultureInfo.InvariantCulture);
                }
                return type == typeof(long) ? value.GetInt64() : Convert.ChangeType(value.GetDouble(), type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(Vector2) && value.ValueKind == JsonValueKind.Array)
            {
                return new Vector2(Number(value, 0, 0f), Number(value, 1, 0f));
            }
            if (type == typeof(Vector3) && value.ValueKind == JsonValueKind.Array)
            {
                return new Vector3(Number(value, 0, 0f), Number(value, 1, 0f), Number(value, 2, 0f));
            }
            if (type == typeof(Color) && value.ValueKind == JsonValueKind.Array)
            {
                return new Color(Number(value, 0, 0f), Number(value, 1, 0f), Number(value, 2, 0f), Number(value, 3, 1f));
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return ResolveReference(type, value.GetString(), path, root);
            }
            if (type.IsArray)
            {
                Type elementType = type.GetElementType();
                Array array = Array.CreateInstance(elementType, value.GetArrayLength());
                int i = 0;
                foreach (JsonElement item in value.EnumerateArray())
                {
                    array.SetValue(ConvertValue(elementType, item, path, root), i++);
                }
                return array;
            }
            if (SerializedFields.IsList(type))
            {
                Type elementType = type.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement item in value.EnumerateArray())
                {
                    list.Add(ConvertValue(elementType, item, path, root));
                }
                return list;
            }
            if (value.ValueKind == JsonValueKind.Object && !type.IsInterface && !type.IsAbstract)
            {
                object instance = SerializedFields.CreateInstance(type);
                SetMembers(instance, value, path, root);
                return instance;
            }
            throw Error(path, "cannot read a " + type.FullName + " from " + value.GetRawText() + ".");
        }

        private static float Number(JsonElement array, int index, float fallback)
        {
            return index < array.GetArrayLength() ? array[index].GetSingle() : fallback;
        }

        // An asset name, else a path in this file ("" = root).
        private static Object ResolveReference(Type type, string reference, string path, GameObject root)
        {
            Object asset;
            if ((object)root == null || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)))
            {
                asset = LoadAsset(reference, type);
            }
            else
            {
                Transform found = reference.Length == 0 ? root.transform : root.transform.Find(reference);
                if ((object)found == null)
                {
                    if (type != typeof(GameObject))
                    {
                        throw Error(path, "no object at path '" + reference + "'.");
                    }
                    asset = LoadAsset(reference, type);
                }
                else if (type == typeof(GameObject))
                {
                    return found.gameObject;
                }
                else
                {
                    asset = found.GetComponent(type);
                    if ((object)asset == null)
                    {
                        throw Error(path, "the object at '" + reference + "' has no " + type.FullName + ".");
                    }
                    return asset;
                }
            }
            if ((object)asset == null)
            {
                throw Error(path, "no " + type.Name + " asset '" + reference + "' under Resources.");
            }
            return asset;
        }

        private static Object LoadAsset(string reference, Type type)
        {
            return reference.Contains("/") ? Resources.Load(reference, type) : Resources.LoadByName(reference, type);
        }

        private static Type FindType(string fullName, string path)
        {
            Type type;
            if (!s_Types.TryGetValue(fullName, out type))
            {
                type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(fullName, false)).FirstOrDefault(t => t != null);
                if (type == null)
                {
                    throw Error(path, "no type named '" + fullName + "' in the loaded assemblies.");
                }
                s_Types[fullName] = type;
            }
            return type;
        }

        private static InvalidDataException Error(string path, string message)
        {
            return new InvalidDataException("Prefab '" + path + "': " + message);
        }
    }
}
