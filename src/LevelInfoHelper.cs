/*
 * Locates and loads level layout files. Editor saves live in a level folder under the persistent
 * data path, created on first access, while runtime levels are read through a relative path under
 * level/. ExportLevels copies every file from the Levels folder beside the project's Assets folder
 * into a freshly emptied level folder in StreamingAssets.
 */
using System.IO;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class LevelInfoHelper
    {
        public const bool ENCRY = false;

        private static string m_PersistentDataPath4Recorder;

        private static string persistentDataPath4Recorder
        {
            get
            {
                // The path is built and the directory created once, then the cached string is
                // reused.
                if (m_PersistentDataPath4Recorder == null)
                {
                    m_PersistentDataPath4Recorder = FilePath.persistentDataPath + "/level/";
                    if (!Directory.Exists(m_PersistentDataPath4Recorder))
                    {
                        Directory.CreateDirectory(m_PersistentDataPath4Recorder);
                    }
                }
                return m_PersistentDataPath4Recorder;
            }
        }

        public static string GetEditorLevelInfoSavePath(int levelID)
        {
            // e.g. level 12 maps to level_12.bin in that folder; the file is read as JSON despite
            // the extension.
            return $"{persistentDataPath4Recorder}level_{levelID}.bin";
        }

        public static LevelInfo LoadEditorLevelInfo(int levelID)
        {
            return SerializeHelper.DeserializeJson<LevelInfo>(GetEditorLevelInfoSavePath(levelID), false);
        }

        public static LevelInfo LoadRuntimeLevelInfo(int levelID)
        {
            return SerializeHelper.DeserializeJsonRelativePath<LevelInfo>(GetLevelRuntimePath(levelID), false);
        }

        public static string GetLevelRuntimePath(int levelID)
        {
            return $"level/level_{levelID}.bin";
        }

        public static void ExportLevels()
        {
            string sourcePath = $"{Application.dataPath}/../Levels";
            string exportPath = Application.streamingAssetsPath + "/level/";
            DirectoryInfo exportDirectory = new DirectoryInfo(exportPath);
            if (exportDirectory.Exists)
            {
                // Deleting the folder first drops levels no longer in the source, and since CopyTo
                // here does not overwrite, it also keeps copies from failing on existing files.
                exportDirectory.Delete(true);
            }
            exportDirectory.Create();
            DirectoryInfo sourceDirectory = new DirectoryInfo(sourcePath);
            // Only top-level files are copied; subfolders are skipped.
            FileInfo[] files = sourceDirectory.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                files[i].CopyTo($"{exportPath}{files[i].Name}");
            }
            Log.i("Success Export Level Data");
        }
    }
}
