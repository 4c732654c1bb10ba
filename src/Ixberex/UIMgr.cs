using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Opens and closes the registered panels. Panels live under UIMgr/UIRoot in three layers
    /// (BottomRoot, PanelRoot, TopRoot); within a layer the last opened panel is on top.
    /// Open: instantiate the prefab, OnUIInit, OnOpen, the panel's shown pages, OnPanelOpen(args).
    /// Opening an open panel runs OnPanelOpen(args) again and brings it to the top of its layer.
    /// </summary>
    public class UIMgr : TMonoSingleton<UIMgr>
    {
        private const string UI_ROOT_NAME = "UIRoot";
        private static readonly string[] LAYER_ROOT_NAMES = { "BottomRoot", "PanelRoot", "TopRoot" };

        // Open panels from the bottom up: bottom layer, normal layer, top layer.
        private readonly List<PanelInfo> m_OpenPanels = new List<PanelInfo>();

        private GameObject m_UIRoot;
        private Transform[] m_LayerRoots;
        private ResLoader m_PanelLoader;

        public void OpenPanel<T>(T uiID, params object[] args)
        {
            OpenPanelInLayer(Convert.ToInt32(uiID), PanelLayer.Normal, args);
        }

        /// <summary>
        /// Opens the panel in the top layer, above every other panel, then hands it to the listener.
        /// </summary>
        public void OpenTopPanel<T>(T uiID, Action<AbstractPanel> listener = null, params object[] args)
        {
            AbstractPanel panel = OpenPanelInLayer(Convert.ToInt32(uiID), PanelLayer.Top, args);
            if (listener != null && panel != null)
            {
                listener(panel);
            }
        }

        /// <summary>
        /// Opens the panel in the bottom layer, below every other panel.
        /// </summary>
        public void OpenBottomPanel<T>(T uiID)
        {
            OpenPanelInLayer(Convert.ToInt32(uiID), PanelLayer.Bottom, null);
        }

        public void ClosePanelAsUIID<T>(T uiID)
        {
            PanelInfo info = FindInfo(Convert.ToInt32(uiID));
            if (info != null)
            {
                ClosePanel(info.panel);
            }
        }

        /// <summary>
        /// The open panel of that id, or null.
        /// </summary>
        public AbstractPanel FindPanel<T>(T uiID)
        {
            PanelInfo info = FindInfo(Convert.ToInt32(uiID));
            return info == null ? null : info.panel;
        }

        /// <summary>
        /// Offers the back key to the shown panels from the top down, stopping at the first whose
        /// answer has the BLOCK flag.
        /// </summary>
        public void OnBackKeyDown()
        {
            PurgeDestroyed();
            List<PanelInfo> panels = new List<PanelInfo>(m_OpenPanels);
            for (int i = panels.Count - 1; i >= 0; --i)
            {
                PanelInfo info = panels[i];
                if (!m_OpenPanels.Contains(info) || info.panel == null || !info.panel.gameObject.activeSelf)
                {
                    continue;
                }

                BackKeyCodeResult result = info.panel.OnBackKeyDown();
                if (((int)result & (int)BackKeyCodeResult.BLOCK) != 0)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Opens (or reopens) a panel for a master panel: it goes just below the master, in the
        /// master's layer, and stays open until it closes itself or its last master closes.
        /// customVisibleFlag: -1 leaves it shown as it is, 0 hides it, any other value shows it.
        /// </summary>
        internal AbstractPanel OpenDependPanel(AbstractPanel master, int uiID, int customVisibleFlag, object[] args)
        {
            PanelInfo masterInfo = FindInfo(master);
            if (masterInfo == null)
            {
                Log.w("UIMgr: " + master.GetType().Name + " is not open, cannot open depend panel " + uiID);
                return null;
            }
            if (masterInfo.uiID == uiID)
            {
                Log.w("UIMgr: panel " + uiID + " cannot depend on itself");
                return null;
            }

            PanelInfo info = FindInfo(uiID);
            bool isNew = info == null;
            if (isNew)
            {
                info = CreatePanel(uiID, masterInfo.layer);
                if (info == null)
                {
                    return null;
                }
            }

            if (!info.masters.Contains(master))
            {
                info.masters.Add(master);
            }

            m_OpenPanels.Remove(info);
            SetLayer(info, masterInfo.layer);
            m_OpenPanels.Insert(m_OpenPanels.IndexOf(masterInfo), info);
            SyncSiblingOrder(info.layer);

            if (customVisibleFlag >= 0)
            {
                info.panel.gameObject.SetActive(customVisibleFlag != 0);
            }

            return RunOpen(info, isNew, args);
        }

        /// <summary>
        /// Closes an open panel: OnClose (and its shown pages'), its depend panels that no other
        /// panel holds, its events, then its object is destroyed.
        /// </summary>
        internal void ClosePanel(AbstractPanel panel)
        {
            PanelInfo info = FindInfo(panel);
            if (info == null)
            {
                return;
            }

            m_OpenPanels.Remove(info);
            panel.RunPanelClose();

            List<int> depends = panel.TakeDependPanels();
            for (int i = 0; i < depends.Count; ++i)
            {
                ReleaseDependPanel(depends[i], panel);
            }

            panel.UnregisterAllEvents();
            if (panel != null)
            {
                Destroy(panel.gameObject);
            }
        }

        private void ReleaseDependPanel(int uiID, AbstractPanel master)
        {
            PanelInfo info = FindInfo(uiID);
            if (info == null || !info.masters.Remove(master))
            {
                return;
            }

            if (info.masters.Count == 0 && !info.openedDirectly)
            {
                ClosePanel(info.panel);
            }
        }

        private AbstractPanel OpenPanelInLayer(int uiID, PanelLayer layer, object[] args)
        {
            PanelInfo info = FindInfo(uiID);
            bool isNew = info == null;
            if (isNew)
            {
                info = CreatePanel(uiID, layer);
                if (info == null)
                {
                    return null;
                }
            }

            info.openedDirectly = true;
            m_OpenPanels.Remove(info);
            SetLayer(info, layer);
            InsertOnTop(info);
            SyncSiblingOrder(layer);

            return RunOpen(info, isNew, args);
        }

        private AbstractPanel RunOpen(PanelInfo info, bool isNew, object[] args)
        {
            if (args == null)
            {
                args = new object[0];
            }

            AbstractPanel panel = info.panel;
            panel.RunPanelOpen(isNew, args);

            // A panel may close itself while it opens.
            return m_OpenPanels.Contains(info) && panel != null ? panel : null;
        }

        private void SetLayer(PanelInfo info, PanelLayer layer)
        {
            if (info.layer == layer)
            {
                return;
            }
            info.layer = layer;
            info.panel.transform.SetParent(m_LayerRoots[(int)layer], false);
        }

        private void InsertOnTop(PanelInfo info)
        {
            int index = m_OpenPanels.Count;
            for (int i = 0; i < m_OpenPanels.Count; ++i)
            {
                if (m_OpenPanels[i].layer > info.layer)
                {
                    index = i;
                    break;
                }
            }
            m_OpenPanels.Insert(index, info);
        }

        private PanelInfo CreatePanel(int uiID, PanelLayer layer)
        {
            PanelData data = UIDataTable.GetPanelData(uiID);
            if (data == null)
            {
                Log.e("UIMgr: panel " + uiID + " is not registered in UIDataTable");
                return null;
            }

            GameObject prefab = LoadPanelPrefab(data);
            if (prefab == null)
            {
                Log.e("UIMgr: no panel prefab at " + data.fullPath);
                return null;
            }

            EnsureUIRoot();
            GameObject go = Instantiate(prefab, m_LayerRoots[(int)layer]);
            go.name = prefab.name;
            AbstractPanel panel = FindPanelComponent(go, data);
            if (panel == null)
            {
                Log.e("UIMgr: prefab " + data.fullPath + " has no panel component on its root");
                Destroy(go);
                return null;
            }

            if (!go.activeSelf)
            {
                go.SetActive(true);
            }
            return new PanelInfo(uiID, panel, layer);
        }

        private GameObject LoadPanelPrefab(PanelData data)
        {
            if (!data.isABMode)
            {
                string path = data.fullPath;
                const string prefix = "Resources/";
                if (path.StartsWith(prefix, StringComparison.Ordinal))
                {
                    path = path.Substring(prefix.Length);
                }
                return Resources.Load(path) as GameObject;
            }

            if (m_PanelLoader == null)
            {
                m_PanelLoader = ResLoader.Allocate("UIMgr");
            }
            return m_PanelLoader.LoadSync(data.fullPath) as GameObject;
        }

        private static AbstractPanel FindPanelComponent(GameObject go, PanelData data)
        {
            AbstractPanel[] panels = go.GetComponents<AbstractPanel>();
            for (int i = 0; i < panels.Length; ++i)
            {
                if (data.panelType == null || data.panelType.IsInstanceOfType(panels[i]))
                {
                    return panels[i];
                }
            }
            return null;
        }

        private void EnsureUIRoot()
        {
            if (m_UIRoot != null)
            {
                return;
            }

            m_UIRoot = new GameObject(UI_ROOT_NAME);
            m_UIRoot.transform.SetParent(transform, false);
            m_LayerRoots = new Transform[LAYER_ROOT_NAMES.Length];
            for (int i = 0; i < LAYER_ROOT_NAMES.Length; ++i)
            {
                GameObject layerRoot = new GameObject(LAYER_ROOT_NAMES[i]);
                layerRoot.transform.SetParent(m_UIRoot.transform, false);
                m_LayerRoots[i] = layerRoot.transform;
            }
        }

        /// <summary>
        /// Puts the panel objects of a layer in the order of m_OpenPanels (last child drawn on top).
        /// </summary>
        private void SyncSiblingOrder(PanelLayer layer)
        {
            Transform layerRoot = m_LayerRoots[(int)layer];
            List<Transform> order = new List<Transform>();
            for (int i = 0; i < m_OpenPanels.Count; ++i)
            {
                if (m_OpenPanels[i].layer == layer && m_OpenPanels[i].panel != null)
                {
                    order.Add(m_OpenPanels[i].panel.transform);
                }
            }

            bool inOrder = layerRoot.childCount == order.Count;
            for (int i = 0; inOrder && i < order.Count; ++i)
            {
                inOrder = layerRoot.GetChild(i) == order[i];
            }
            if (inOrder)
            {
                return;
            }

            // Re-adding a child appends it, so re-adding them all in order sorts them.
            for (int i = 0; i < order.Count; ++i)
            {
                order[i].SetParent(m_UIRoot.transform, false);
                order[i].SetParent(layerRoot, false);
            }
        }

        private PanelInfo FindInfo(int uiID)
        {
            PurgeDestroyed();
            for (int i = 0; i < m_OpenPanels.Count; ++i)
            {
                if (m_OpenPanels[i].uiID == uiID)
                {
                    return m_OpenPanels[i];
                }
            }
            return null;
        }

        private PanelInfo FindInfo(AbstractPanel panel)
        {
            PurgeDestroyed();
            for (int i = 0; i < m_OpenPanels.Count; ++i)
            {
                if (m_OpenPanels[i].panel == panel)
                {
                    return m_OpenPanels[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Forgets panels whose objects were destroyed by other means than closing them.
        /// </summary>
        private void PurgeDestroyed()
        {
            for (int i = m_OpenPanels.Count - 1; i >= 0; --i)
            {
                if (m_OpenPanels[i].panel == null)
                {
                    m_OpenPanels.RemoveAt(i);
                }
            }
        }
    }
}
