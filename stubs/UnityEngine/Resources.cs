// Stand-in for UnityEngine's Resources (engine stand-in, not the real engine).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    // .json = prefab or ScriptableObject, .txt/.bytes = TextAsset, else a placeholder.
    public class Resources
    {
        private const int kPlaceholderSize = 32;
        private static readonly string[] s_TextExtensions = { ".txt", ".bytes" };
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type type)
        {
            type = type ?? typeof(Object);
            path = (path ?? "").Replace('\\', '/').Trim('/');
            string file = ResourcesRoot + "/" + path;
            Object asset;
            string textFile = FindTextFile(file, type);
            if (type != typeof(TextAsset) && File.Exists(file + ".json"))
            {
                asset = Cached("asset|" + path, () => LoadJsonAsset(file + ".json", path));
            }
            else if (textFile != null)
            {
                asset = Cached("text|" + path, () => new TextAsset(File.ReadAllBytes(textFile)) { name = LastPart(path) });
            }
            else
            {
                // When no file matches, this stub returns a blank cached placeholder where Unity
                // returns null. The placeholder is a 32 by 32 Texture2D, an AudioClip or a Sprite.
                // A Sprite is also used for the plain Object type, so Load(path) on a missing path
                // gives a Sprite. Other types still get null.
                Type placeholderType = PlaceholderType(type);
                if (placeholderType == null)
                {
                    return null;
                }
                asset = Cached(placeholderType.Name + "|" + path, () => CreatePlaceholder(placeholderType, LastPart(path)));
            }
            return Fit(asset, type);
        }

        private static string ResourcesRoot { get { return Application.dataPath + "/Resources"; } }

        internal static Object LoadByName(string assetName, Type type)
        {
            string root = ResourcesRoot;
            if (Directory.Exists(root))
            {
                foreach (string file in Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories))
                {
                    if (Path.GetFileNameWithoutExtension(file) == assetName)
                    {
                        string relative = Path.GetRelativePath(root, file).Replace('\\', '/');
                        return Load(relative.Substring(0, relative.Length - Path.GetExtension(file).Length), type);
                    }
                }
            }
            return Load(assetName, type);
        }

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        private static Object Cached(string key, Func<Object> load)
        {
            Object asset;
            if (!s_Cache.TryGetValue(key, out asset))
            {
                asset = load();
                s_Cache[key] = asset;
            }
            return asset;
        }

        private static string FindTextFile(string file, Type type)
        {
            foreach (string extension in s_TextExtensions)
            {
                if (File.Exists(file + extension))
                {
                    return file + extension;
                }
            }
            return type == typeof(TextAsset) && File.Exists(file + ".json") ? file + ".json" : null;
        }

        private static Object LoadJsonAsset(string file, string path)
        {
            using (JsonDocument document = JsonDocument.Parse(File.ReadAllText(file)))
            {
                JsonElement root = document.RootElement;
                JsonElement typeName;
                if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty("type", out typeName))
                {
                    return PrefabLoader.LoadScriptableObject(root, path);
                }
                return PrefabLoader.LoadPrefab(root, path);
            }
        }

        private static Object Fit(Object asset, Type type)
        {
            if ((object)asset == null || type.IsInstanceOfType(asset))
            {
                return asset;
            }
            GameObject prefab = asset as GameObject;
            if ((object)prefab != null && typeof(Component).IsAssignableFrom(type))
            {
                return prefab.GetComponent(type);
            }
            return null;
        }

        private static Type PlaceholderType(Type type)
        {
            if (type != typeof(Object) && type.IsAssignableFrom(typeof(Texture2D)))
            {
                return typeof(Texture2D);
            }
            if (type != typeof(Object) && type.IsAssignableFrom(typeof(AudioClip)))
            {
                return typeof(AudioClip);
            }
            return type.IsAssignableFrom(typeof(Sprite)) ? typeof(Sprite) : null;
        }

        private static Object CreatePlaceholder(Type type, string assetName)
        {
            Object placeholder;
            if (type == typeof(AudioClip))
            {
                placeholder = new AudioClip();
            }
            else if (type == typeof(Texture2D))
            {
                placeholder = new Texture2D(kPlaceholderSize, kPlaceholderSize, TextureFormat.ARGB32, false);
            }
            else
            {
                placeholder = new Sprite();
            }
            placeholder.name = assetName;
            return placeholder;
        }

        private static string LastPart(string path)
        {
            int slash = path.LastIndexOf('/');
            return slash < 0 ? path : path.Substring(slash + 1);
        }
    }
}
