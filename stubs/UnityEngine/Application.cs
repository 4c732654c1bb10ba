// Stand-in for UnityEngine's Application (engine stand-in, not the real engine).
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        private static string s_RepoAssets;

        // UNITY_DATA_PATH, else the Assets folder next to Game.sln.
        public static string dataPath
        {
            get
            {
                string fromEnv = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
                if (!string.IsNullOrEmpty(fromEnv))
                {
                    return Normalize(fromEnv);
                }
                // In a Unity player, dataPath is the player's data folder, and it is the project's
                // Assets folder only in the Editor; this stub reads UNITY_DATA_PATH instead, or
                // else searches upward for Game.sln.
                return s_RepoAssets ?? (s_RepoAssets = Normalize(Path.Combine(FindRepoRoot(), "Assets")));
            }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

        // UNITY_PERSISTENT_DATA_PATH, else <temp>/ballblocks-persistent.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Path.GetTempPath(), "ballblocks-persistent");
                }
                Directory.CreateDirectory(path);
                return Normalize(path);
            }
        }

        private static string FindRepoRoot()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                if (File.Exists(Path.Combine(dir.FullName, "Game.sln")))
                {
                    return dir.FullName;
                }
            }
            return AppContext.BaseDirectory;
        }

        private static string Normalize(string path)
        {
            return path.Replace('\\', '/').TrimEnd('/');
        }
    }
}
