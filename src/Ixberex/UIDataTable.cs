using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// The registry of panels: id (any enum, kept as int) to prefab path and load mode.
    /// </summary>
    public static class UIDataTable
    {
        private static readonly Dictionary<int, PanelData> m_PanelDataMap = new Dictionary<int, PanelData>();
        private static bool m_IsABMode;

        /// <summary>
        /// The load mode of the panels registered after this call.
        /// </summary>
        public static void SetABMode(bool abMode)
        {
            m_IsABMode = abMode;
        }

        public static void AddPanelData<T>(T uiID, Type type, string path, bool keepOnSceneChange, int sortOrder)
        {
            int id = Convert.ToInt32(uiID);
            if (string.IsNullOrEmpty(path))
            {
                Log.e("UIDataTable: empty path for panel " + uiID);
                return;
            }

            PanelData data = new PanelData(type, path, m_IsABMode);
            PanelData old;
            if (m_PanelDataMap.TryGetValue(id, out old) && old.fullPath != data.fullPath)
            {
                Log.w("UIDataTable: panel " + uiID + " registered again, " + old.fullPath + " -> " + data.fullPath);
            }
            m_PanelDataMap[id] = data;
        }

        public static PanelData GetPanelData<T>(T uiID)
        {
            PanelData data;
            m_PanelDataMap.TryGetValue(Convert.ToInt32(uiID), out data);
            return data;
        }
    }
}
