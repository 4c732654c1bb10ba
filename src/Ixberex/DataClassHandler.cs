using System;
using System.IO;
using System.Text;
using LitJson;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Keeps one save object of type T in memory (data) and in a JSON file named after the type
    /// (T's class name + ".json") under Application.persistentDataPath, written with LitJson.
    /// A subclass loads it with Load and turns on EnableAutoSave, which writes the data whenever
    /// it changed: every second of real time, and at once when the application loses focus or
    /// is paused.
    /// </summary>
    public class DataClassHandler<T> where T : IDataClass, new()
    {
        private const float AUTO_SAVE_INTERVAL = 1f;

        protected static T m_Data;

        private static Timer m_AutoSaveTimer;
        private static int m_AutoSaveTimerID = -1;

        public static T data
        {
            get
            {
                return m_Data;
            }
        }

        /// <summary>
        /// Writes the data to its file: with overrideAnyway false only when it changed since the
        /// last save, with true always.
        /// </summary>
        public static void Save(bool overrideAnyway)
        {
            if (m_Data == null)
            {
                return;
            }

            if (!overrideAnyway && !m_Data.IsDirty())
            {
                return;
            }

            string path = GetDataFilePath();
            string tempPath = path + ".tmp";
            try
            {
                string json = JsonMapper.ToJson(m_Data);
                File.WriteAllText(tempPath, json, new UTF8Encoding(false));
                File.Move(tempPath, path, true);
                m_Data.ResetDirty();
            }
            catch (Exception e)
            {
                Log.e(string.Format("Save {0} failed: {1}", typeof(T).Name, e.Message));
            }
        }

        /// <summary>
        /// Reads the file when there is one (then OnDataLoadFinish); otherwise, or when the file
        /// cannot be read, starts from a new T set up by InitWithEmptyData (then
        /// OnDataLoadFinish too). Either way the data starts as unchanged.
        /// </summary>
        protected static void Load()
        {
            string path = GetDataFilePath();
            T loaded = null;

            if (File.Exists(path))
            {
                try
                {
                    string json = File.ReadAllText(path, Encoding.UTF8);
                    loaded = JsonMapper.ToObject<T>(json);
                }
                catch (Exception e)
                {
                    Log.e(string.Format("Load {0} failed, starting empty: {1}", typeof(T).Name, e.Message));
                    loaded = null;
                }
            }

            if (loaded != null)
            {
                m_Data = loaded;
                Log.i(string.Format("Load {0} from {1}", typeof(T).Name, path));
            }
            else
            {
                m_Data = new T();
                m_Data.InitWithEmptyData();
                Log.i(string.Format("New {0}: no save yet", typeof(T).Name));
            }

            m_Data.OnDataLoadFinish();
            m_Data.ResetDirty();
        }

        protected static void EnableAutoSave()
        {
            // EventSystem keeps a handler once, so a second start does not save twice.
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationFocusChange, OnApplicationFocusChange);
            TSingleton<EventSystem>.S.Register(EngineEventID.OnApplicationPauseChange, OnApplicationPauseChange);

            // A timer from an earlier start that was destroyed compares equal to null and is left
            // alone, so a stale id never cancels another timer.
            if (m_AutoSaveTimer != null && m_AutoSaveTimerID > 0)
            {
                m_AutoSaveTimer.Cancel(m_AutoSaveTimerID);
            }

            m_AutoSaveTimer = TMonoSingleton<Timer>.S;
            m_AutoSaveTimerID = m_AutoSaveTimer.Post2Really(OnAutoSaveTick, AUTO_SAVE_INTERVAL, -1);
        }

        private static string GetDataFilePath()
        {
            return Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");
        }

        private static void OnAutoSaveTick(int count)
        {
            Save(false);
        }

        private static void OnApplicationFocusChange(int key, params object[] args)
        {
            if (args != null && args.Length > 0 && args[0] is bool && !(bool)args[0])
            {
                Save(false);
            }
        }

        private static void OnApplicationPauseChange(int key, params object[] args)
        {
            if (args != null && args.Length > 0 && args[0] is bool && (bool)args[0])
            {
                Save(false);
            }
        }
    }
}
