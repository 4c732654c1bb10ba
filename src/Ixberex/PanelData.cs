using System;

namespace Ixberex
{
    /// <summary>
    /// What UIDataTable knows of one registered panel: its prefab path and how it is loaded.
    /// </summary>
    public class PanelData : PageData
    {
        private readonly Type m_PanelType;
        private readonly bool m_IsABMode;

        public PanelData(Type panelType, string path, bool isABMode)
            : base(path)
        {
            m_PanelType = panelType;
            m_IsABMode = isABMode;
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
    }
}
