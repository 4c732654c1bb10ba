using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// UIMgr's record of one open panel.
    /// </summary>
    internal class PanelInfo
    {
        public readonly int uiID;
        public readonly AbstractPanel panel;
        public PanelLayer layer;

        /// <summary>
        /// Opened with OpenPanel/OpenTopPanel/OpenBottomPanel, not only as another panel's depend panel.
        /// </summary>
        public bool openedDirectly;

        /// <summary>
        /// The open panels that opened this one with OpenDependPanel.
        /// </summary>
        public readonly List<AbstractPanel> masters = new List<AbstractPanel>();

        public PanelInfo(int uiID, AbstractPanel panel, PanelLayer layer)
        {
            this.uiID = uiID;
            this.panel = panel;
            this.layer = layer;
        }
    }
}
