using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A piece of UI with a life cycle: OnUIInit once, then OnOpen / OnClose.
    /// A panel (AbstractPanel) gets them from UIMgr. A page inside a panel gets them as it is shown
    /// and hidden (SetActive), once its panel is open: the pages shown when the panel opens open
    /// with it, and they close when the panel closes.
    /// </summary>
    public class AbstractPage : MonoBehaviour
    {
        private bool m_HasUIInit;
        private bool m_IsPageOpen;
        private AbstractPanel m_ParentPanel;
        private ResLoader m_ResLoader;

        /// <summary>
        /// A sprite by name. global: one kept for the whole game (ResHolder); otherwise one held by
        /// this page and released with it.
        /// </summary>
        public Sprite FindSprite(string spriteName, bool global = false)
        {
            if (string.IsNullOrEmpty(spriteName))
            {
                Log.w(GetType().Name + ".FindSprite: no sprite name");
                return null;
            }

            ResLoader loader;
            if (global)
            {
                loader = TSingleton<ResHolder>.S.loader;
            }
            else
            {
                if (m_ResLoader == null)
                {
                    m_ResLoader = ResLoader.Allocate(GetType().Name);
                }
                loader = m_ResLoader;
            }

            Sprite sprite = loader.LoadSync(spriteName, typeof(Sprite)) as Sprite;
            if (sprite == null)
            {
                Log.w(GetType().Name + ".FindSprite: " + spriteName + " is not a sprite");
            }
            return sprite;
        }

        protected virtual void OnUIInit()
        {
        }

        protected virtual void OnOpen()
        {
        }

        protected virtual void OnClose()
        {
        }

        /// <summary>
        /// Closes the panel: this one, or for a page the panel it is in.
        /// </summary>
        protected void CloseSelfPanel()
        {
            AbstractPanel panel = parentPanel;
            if (panel == null)
            {
                Log.w(GetType().Name + " is in no panel, nothing to close");
                return;
            }
            TMonoSingleton<UIMgr>.S.ClosePanel(panel);
        }

        /// <summary>
        /// The panel this belongs to: itself for a panel, else the nearest panel above it.
        /// </summary>
        internal AbstractPanel parentPanel
        {
            get
            {
                AbstractPanel self = this as AbstractPanel;
                if ((object)self != null)
                {
                    return self;
                }

                if (m_ParentPanel == null)
                {
                    for (Transform node = transform.parent; node != null; node = node.parent)
                    {
                        AbstractPanel panel = node.GetComponent<AbstractPanel>();
                        if (panel != null)
                        {
                            m_ParentPanel = panel;
                            break;
                        }
                    }
                }
                return m_ParentPanel;
            }
        }

        /// <summary>
        /// OnUIInit the first time, then OnOpen; nothing if already open.
        /// </summary>
        internal void OpenPage()
        {
            if (m_IsPageOpen)
            {
                return;
            }

            if (!m_HasUIInit)
            {
                m_HasUIInit = true;
                OnUIInit();
            }

            m_IsPageOpen = true;
            AbstractPanel panel = parentPanel;
            if (panel != null && panel != this)
            {
                panel.AddOpenPage(this);
            }
            OnOpen();
        }

        internal void ClosePage()
        {
            if (!m_IsPageOpen)
            {
                return;
            }

            m_IsPageOpen = false;
            AbstractPanel panel = parentPanel;
            if (panel != null && panel != this)
            {
                panel.RemoveOpenPage(this);
            }
            OnClose();
        }

        protected virtual void OnEnable()
        {
            if (this is AbstractPanel)
            {
                return;
            }

            // Pages of a panel that is still being built wait for the panel to open.
            AbstractPanel panel = parentPanel;
            if (panel != null && !panel.isPanelOpen)
            {
                return;
            }
            OpenPage();
        }

        protected virtual void OnDisable()
        {
            if (this is AbstractPanel)
            {
                return;
            }
            ClosePage();
        }

        protected virtual void OnDestroy()
        {
            if (m_ResLoader != null)
            {
                m_ResLoader.Recycle2Cache();
                m_ResLoader = null;
            }
        }
    }
}
