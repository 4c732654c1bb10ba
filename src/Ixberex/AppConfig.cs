/*
 * Loads application settings from a key/value table into a map and derives typed settings from it.
 * isGuideActive is false until InitAppConfig has run, and only changes when it runs again. The
 * single instance is made on first use of S. Each InitAppConfig call clears and rereads the map,
 * so values from an earlier load never linger.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Application settings, read at start (before the game tables) from the key/value table
    /// Resources "config/app_config" (columns Id, Value; rows of TDAppConfig). Known keys:
    /// isGuideActive (true/false or 1/0). Without the table, the defaults hold: guide off.
    /// </summary>
    public class AppConfig
    {
        private const string TABLE_PATH = "config/app_config";
        private const string KEY_GUIDE_ACTIVE = "isGuideActive";

        private static AppConfig m_Instance;

        private readonly Dictionary<string, string> m_ValueMap = new Dictionary<string, string>();
        private bool m_IsGuideActive;

        public static AppConfig S
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new AppConfig();
                }

                return m_Instance;
            }
        }

        public bool isGuideActive
        {
            get { return m_IsGuideActive; }
        }

        public void InitAppConfig()
        {
            m_ValueMap.Clear();

            TextAsset asset = Resources.Load<TextAsset>(TABLE_PATH);
            // A missing table leaves the map empty, so every ReadBool falls back to its default.
            if (asset == null || asset.bytes == null)
            {
                Log.i("AppConfig: no " + TABLE_PATH + " table, defaults used");
            }
            else
            {
                DataStreamReader dataR = new DataStreamReader(asset.bytes);
                int rowCount = dataR.GetRowCount();
                int[] fieldIndex = dataR.GetFieldIndex(TDAppConfig.GetFieldHeadIndex());
                for (int i = 0; i < rowCount; ++i)
                {
                    TDAppConfig row = new TDAppConfig();
                    row.ReadRow(dataR, fieldIndex);
                    // Rows with an empty id are skipped; a repeated id keeps the value of its last
                    // row.
                    if (!string.IsNullOrEmpty(row.id))
                    {
                        m_ValueMap[row.id] = row.value;
                    }
                }
            }

            // Read after the map is filled; a bad or missing value leaves the guide off.
            m_IsGuideActive = ReadBool(KEY_GUIDE_ACTIVE, false);
            Log.i("AppConfig: isGuideActive=" + m_IsGuideActive);
        }

        private bool ReadBool(string key, bool defaultValue)
        {
            string value;
            // A missing key or a null value gives the default without a warning.
            if (!m_ValueMap.TryGetValue(key, out value) || value == null)
            {
                return defaultValue;
            }

            // Surrounding spaces are ignored, so " TRUE " reads as true; "yes" or "2" is not a
            // bool and gets the default with a warning.
            value = value.Trim();
            if (value == "1" || string.Equals(value, "true", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            if (value == "0" || string.Equals(value, "false", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            Log.w("AppConfig: " + key + " is not a bool: " + value);
            return defaultValue;
        }
    }
}
