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
            string arg = $"level_{levelID}.bin";
            return $"{persistentDataPath4Recorder}{arg}";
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
            string arg = $"level_{levelID}.bin";
            return $"level/{arg}";
        }

        public static void ExportLevels()
        {
            string path = $"{Application.dataPath}/../Levels";
            string text = Application.streamingAssetsPath + "/level/";
            DirectoryInfo directoryInfo = new DirectoryInfo(text);
            if (directoryInfo.Exists)
            {
                directoryInfo.Delete(true);
            }
            directoryInfo.Create();
            DirectoryInfo directoryInfo2 = new DirectoryInfo(path);
            FileInfo[] files = directoryInfo2.GetFiles();
            for (int i = 0; i < files.Length; i++)
            {
                files[i].CopyTo($"{text}{files[i].Name}");
            }
            Log.i("Success Export Level Data");
        }
    }
}
