using System;
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A panel opened by UIMgr from its registered prefab. Open: OnUIInit, OnOpen, OnPanelOpen(args);
    /// opening it again while open: OnPanelOpen(args) only. CloseSelfPanel: OnClose, the depend
    /// panels and the registered events go, and the object is destroyed, so the next open starts
    /// afresh with OnUIInit.
    /// </summary>
    public class AbstractPanel : AbstractPage
    {
        private bool m_IsPanelOpen;
        private readonly List<int> m_DependPanelIDs = new List<int>();
        private readonly List<int> m_EventKeys = new List<int>();
        private readonly List<OnEvent> m_EventFuns = new List<OnEvent>();
        private readonly List<AbstractPage> m_OpenPages = new List<AbstractPage>();

        protected virtual void OnPanelOpen(params object[] args)
        {
        }

        /// <summary>
        /// Called by UIMgr for the back key, top panel first; an answer with the BLOCK flag stops it there.
        /// </summary>
        public virtual BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.NONE;
        }

        /// <summary>
        /// Opens a panel that belongs to this one: shown just below it, and closed with it unless
        /// another panel still holds it. customVisibleFlag: -1 as it is, 0 hidden, else shown.
        /// </summary>
        protected void OpenDependPanel<T>(T uiID, int customVisibleFlag = -1, params object[] args)
        {
            int id = Convert.ToInt32(uiID);
            if (!m_DependPanelIDs.Contains(id))
            {
                m_DependPanelIDs.Add(id);
            }

            if (TMonoSingleton<UIMgr>.S.OpenDependPanel(this, id, customVisibleFlag, args) == null
                && TMonoSingleton<UIMgr>.S.FindPanel(id) == null)
            {
                m_DependPanelIDs.Remove(id);
            }
        }

        /// <summary>
        /// Registers an event handler that is unregistered when the panel closes.
        /// </summary>
        protected void RegisterEvent<T>(T key, OnEvent fun)
        {
            int id = Convert.ToInt32(key);
            for (int i = 0; i < m_EventKeys.Count; ++i)
            {
                if (m_EventKeys[i] == id && m_EventFuns[i] == fun)
                {
                    return;
                }
            }

            TSingleton<EventSystem>.S.Register(id, fun);
            m_EventKeys.Add(id);
            m_EventFuns.Add(fun);
        }

        internal bool isPanelOpen
        {
            get
            {
                return m_IsPanelOpen;
            }
        }

        /// <summary>
        /// First open: OnUIInit, OnOpen, the shown pages, then OnPanelOpen; later opens: OnPanelOpen.
        /// </summary>
        internal void RunPanelOpen(bool firstOpen, object[] args)
        {
            if (firstOpen)
            {
                m_IsPanelOpen = true;
                OpenPage();
                OpenShownPages();
            }
            OnPanelOpen(args);
        }

        /// <summary>
        /// OnClose, then the open pages close.
        /// </summary>
        internal void RunPanelClose()
        {
            m_IsPanelOpen = false;
            ClosePage();

            List<AbstractPage> pages = new List<AbstractPage>(m_OpenPages);
            for (int i = pages.Count - 1; i >= 0; --i)
            {
                if (pages[i] != null)
                {
                    pages[i].ClosePage();
                }
            }
            m_OpenPages.Clear();
        }

        internal List<int> TakeDependPanels()
        {
            List<int> ids = new List<int>(m_DependPanelIDs);
            m_DependPanelIDs.Clear();
            return ids;
        }

        internal void UnregisterAllEvents()
        {
            if (m_EventKeys.Count == 0)
            {
                return;
            }

            for (int i = 0; i < m_EventKeys.Count; ++i)
            {
                TSingleton<EventSystem>.S.UnRegister(m_EventKeys[i], m_EventFuns[i]);
            }
            m_EventKeys.Clear();
            m_EventFuns.Clear();
        }

        internal void AddOpenPage(AbstractPage page)
        {
            if (!m_OpenPages.Contains(page))
            {
                m_OpenPages.Add(page);
            }
        }

        internal void RemoveOpenPage(AbstractPage page)
        {
            m_OpenPages.Remove(page);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            UnregisterAllEvents();
        }

        private void OpenShownPages()
        {
            AbstractPage[] pages = GetComponentsInChildren<AbstractPage>(true);
            for (int i = 0; i < pages.Length; ++i)
            {
                AbstractPage page = pages[i];
                if (page == this || page.parentPanel != this || !IsShown(page.transform))
                {
                    continue;
                }
                page.OpenPage();
            }
        }

        private static bool IsShown(Transform node)
        {
            for (; node != null; node = node.parent)
            {
                if (!node.gameObject.activeSelf)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
