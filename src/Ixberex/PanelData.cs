using System;

namespace Ixberex
{
    /// <summary>
    /// What UIDataTable knows of one registered panel: its id, prefab path and how it is loaded.
    /// </summary>
    public class PanelData : PageData
    {
        public new static string PREFIX_PATH = "Resources/UI/Panels/{0}";

        private readonly int m_UIID;
        private readonly Type m_PanelType;
        private readonly bool m_KeepOnSceneChange;
        private readonly int m_SortOrder;
        private readonly bool m_IsABMode;

        public PanelData(int uiID, Type panelType, string path, bool keepOnSceneChange, int sortOrder, bool isABMode)
            : base(path)
        {
            m_UIID = uiID;
            m_PanelType = panelType;
            m_KeepOnSceneChange = keepOnSceneChange;
            m_SortOrder = sortOrder;
            m_IsABMode = isABMode;
        }

        public int uiID
        {
            get
            {
                return m_UIID;
            }
        }

        /// <summary>
        /// The panel component to use on the prefab root; null takes the AbstractPanel found there.
        /// </summary>
        public Type panelType
        {
            get
            {
                return m_PanelType;
            }
        }

        public bool keepOnSceneChange
        {
            get
            {
                return m_KeepOnSceneChange;
            }
        }

        public int sortOrder
        {
            get
            {
                return m_SortOrder;
            }
        }

        /// <summary>
        /// True: the prefab is loaded through the resource manager (ResLoader/ResMgr), as an asset
        /// bundle would be. False: a static panel, loaded straight from Resources.
        /// </summary>
        public bool isABMode
        {
            get
            {
                return m_IsABMode;
            }
        }

        protected override string prefixPath
        {
            get
            {
                return PREFIX_PATH;
            }
        }

        public override string ToString()
        {
            return string.Format("[PanelData {0} {1} order:{2} ab:{3}]", m_UIID, fullPath, m_SortOrder, m_IsABMode);
        }
    }
}
