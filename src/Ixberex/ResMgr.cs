using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// Loads assets by name and keeps them while some ResLoader holds them.
    /// Names: "Resources/a/b" is the asset a/b under Assets/Resources; "a/b" likewise; a bare name
    /// ("GameplayRoot") is the file of that name anywhere under Assets/Resources; a name with no file
    /// is art, which the engine gives as a blank placeholder named after it.
    /// </summary>
    public class ResMgr : TMonoSingleton<ResMgr>
    {
        private const string RESOURCES_PREFIX = "Resources/";
        private static readonly string[] ASSET_FILE_EXTENSIONS = { ".json", ".txt", ".bytes" };

        private readonly Dictionary<string, Res> m_ResMap = new Dictionary<string, Res>();

        // File name (no extension) -> path under Assets/Resources (no extension).
        private Dictionary<string, string> m_NameMap;
        // Lower-case path -> path, for paths written with another case than the folders have.
        private string m_IndexedRoot;

        public void InitResMgr()
        {
            BuildIndex(true);
            Log.i("ResMgr: " + m_NameMap.Count + " assets under " + m_IndexedRoot);
        }

        /// <summary>
        /// The resource of that name, loaded now if no one has it yet.
        /// </summary>
        public IRes GetRes(string name)
        {
            return GetRes(name, null);
        }

        /// <summary>
        /// assetType: the type wanted for art that has no file (Sprite, Texture, AudioClip); null
        /// takes what the engine gives by default.
        /// </summary>
        internal Res GetRes(string name, Type assetType)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            string key = MakeKey(name, assetType);
            Res res;
            if (m_ResMap.TryGetValue(key, out res))
            {
                return res;
            }

            Object asset = LoadAsset(name, assetType);
            res = new Res(this, name, assetType, asset);
            if (asset == null)
            {
                Log.w("ResMgr: nothing to load for " + name);
                return res;
            }

            m_ResMap.Add(key, res);
            return res;
        }

        internal void RemoveRes(Res res)
        {
            string key = MakeKey(res.name, res.assetType);
            Res cached;
            if (m_ResMap.TryGetValue(key, out cached) && cached == res)
            {
                m_ResMap.Remove(key);
            }
        }

        private static string MakeKey(string name, Type assetType)
        {
            return assetType == null ? name : name + "|" + assetType.Name;
        }

        private Object LoadAsset(string name, Type assetType)
        {
            string filePath = ResolveFilePath(name);
            if (filePath != null)
            {
                Object fileAsset = Resources.Load(filePath);
                // A file of another kind (the table config/block) leaves the name to the art (the sprite block).
                if (assetType == null || assetType.IsInstanceOfType(fileAsset))
                {
                    return fileAsset;
                }
            }

            string artPath = StripResourcesPrefix(name);
            if (assetType != null)
            {
                return Resources.Load(artPath, assetType);
            }
            return Resources.Load(artPath);
        }

        /// <summary>
        /// The path under Assets/Resources (no extension) of the asset file that the name means, or
        /// null when there is no such file.
        /// </summary>
        private string ResolveFilePath(string name)
        {
            BuildIndex(false);

            string path = StripResourcesPrefix(name);
            string found;
            if (path.IndexOf('/') < 0)
            {
                return m_NameMap.TryGetValue(path, out found) ? found : null;
            }

            return FileExists(path) ? path : null;
        }

        private static string StripResourcesPrefix(string name)
        {
            string path = name.Replace('\\', '/');
            if (path.StartsWith(RESOURCES_PREFIX, StringComparison.Ordinal))
            {
                path = path.Substring(RESOURCES_PREFIX.Length);
            }
            return path;
        }

        private static string GetResourcesRoot()
        {
            return Path.Combine(Application.dataPath, "Resources");
        }

        private static bool FileExists(string path)
        {
            string root = GetResourcesRoot();
            for (int i = 0; i < ASSET_FILE_EXTENSIONS.Length; ++i)
            {
                if (File.Exists(Path.Combine(root, path + ASSET_FILE_EXTENSIONS[i])))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans Assets/Resources once (again when the data path has changed).
        /// </summary>
        private void BuildIndex(bool force)
        {
            string root = GetResourcesRoot();
            if (!force && m_NameMap != null && m_IndexedRoot == root)
            {
                return;
            }

            m_IndexedRoot = root;
            m_NameMap = new Dictionary<string, string>(StringComparer.Ordinal);
            m_ResMap.Clear();

            if (!Directory.Exists(root))
            {
                Log.w("ResMgr: no resources folder at " + root);
                return;
            }

            List<string> files = new List<string>(Directory.GetFiles(root, "*", SearchOption.AllDirectories));
            files.Sort(StringComparer.Ordinal);
            for (int i = 0; i < files.Count; ++i)
            {
                string extension = Path.GetExtension(files[i]);
                if (Array.IndexOf(ASSET_FILE_EXTENSIONS, extension) < 0)
                {
                    continue;
                }

                string relative = Path.GetRelativePath(root, files[i]).Replace('\\', '/');
                relative = relative.Substring(0, relative.Length - extension.Length);
                string fileName = Path.GetFileNameWithoutExtension(files[i]);

                string existing;
                if (m_NameMap.TryGetValue(fileName, out existing))
                {
                    if (existing != relative)
                    {
                        Log.w("ResMgr: asset name " + fileName + " is used twice; " + existing + " wins over " + relative);
                    }
                }
                else
                {
                    m_NameMap.Add(fileName, relative);
                }
            }
        }
    }
}
