using System;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Objects to and from JSON files (LitJson, UTF-8). Encryption is not supported: with encry
    /// true the file is still plain JSON, and a warning is logged.
    /// </summary>
    public static class SerializeHelper
    {
        /// <summary>
        /// Writes obj as JSON to path, creating its folder. False when it could not be written.
        /// </summary>
        public static bool SerializeJson(string path, object obj, bool encry)
        {
            WarnEncry(encry, path);
            try
            {
                string folder = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }

                File.WriteAllText(path, JsonMapper.ToJson(obj), new UTF8Encoding(false));
                return true;
            }
            catch (Exception e)
            {
                Log.e("SerializeHelper: cannot write " + path + ": " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// The T read from the JSON file at path; default(T) when there is no such file or it
        /// cannot be read as T.
        /// </summary>
        public static T DeserializeJson<T>(string path, bool encry)
        {
            WarnEncry(encry, path);
            if (!File.Exists(path))
            {
                Log.w("SerializeHelper: no file " + path);
                return default(T);
            }

            try
            {
                return JsonMapper.ToObject<T>(File.ReadAllText(path, Encoding.UTF8));
            }
            catch (Exception e)
            {
                Log.e("SerializeHelper: cannot read " + path + " as " + typeof(T).Name + ": " + e.Message);
                return default(T);
            }
        }

        /// <summary>
        /// DeserializeJson for a path relative to Application.streamingAssetsPath.
        /// </summary>
        public static T DeserializeJsonRelativePath<T>(string path, bool encry)
        {
            return DeserializeJson<T>(Path.Combine(Application.streamingAssetsPath, path), encry);
        }

        private static void WarnEncry(bool encry, string path)
        {
            if (encry)
            {
                Log.w("SerializeHelper: encryption is not supported, plain JSON used for " + path);
            }
        }
    }
}
