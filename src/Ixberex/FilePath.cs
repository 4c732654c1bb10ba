using UnityEngine;

namespace Ixberex
{
    public static class FilePath
    {
        /// <summary>
        /// Where the game writes its files (Application.persistentDataPath).
        /// </summary>
        public static string persistentDataPath
        {
            get { return Application.persistentDataPath; }
        }
    }
}
