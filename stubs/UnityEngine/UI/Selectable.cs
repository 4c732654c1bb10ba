// Stand-in for UnityEngine.UI's Selectable (engine stand-in, not the real engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Tracks the pointer over and pressing it, which gives its selection state. It is interactable when its own
    // flag is set and no CanvasGroup above it (up to one that ignores its parents) turns interaction off.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
    {
        protected enum SelectionState
        {
            Normal = 0,
            Highlighted = 1,
            Pressed = 2,
            Selected = 3,
            Disabled = 4
        }

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;
        private bool m_IsPointerInside;
        private bool m_IsPointerDown;
        private bool m_HasSelection;

        public bool interactable
        {
            get { return m_Interactable; }
            set
            {
                if (m_Interactable == value)
                {
                    return;
                }

                m_Interactable = value;
                if (!value)
                {
                    m_HasSelection = false;
                }
            }
        }

        public Graphic targetGraphic
        {
            get { return m_TargetGraphic; }
            set { m_TargetGraphic = value; }
        }

        protected SelectionState currentSelectionState
        {
            get
            {
                if (!IsInteractable())
                {
                    return SelectionState.Disabled;
                }

                if (m_IsPointerDown)
                {
                    return SelectionState.Pressed;
                }

                if (m_HasSelection)
                {
                    return SelectionState.Selected;
                }

                if (m_IsPointerInside)
                {
                    return SelectionState.Highlighted;
                }

                return SelectionState.Normal;
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable && GroupsAllowInteraction();
        }

        // A left press selects it and makes it Pressed.
        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (IsInteractable())
            {
                m_HasSelection = true;
            }

            m_IsPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            m_IsPointerDown = false;
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
            m_IsPointerInside = true;
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
            m_IsPointerInside = false;
        }

        // Disabling forgets the pointer and the selection, as in Unity.
        protected override void OnDisable()
        {
            m_IsPointerInside = false;
            m_IsPointerDown = false;
            m_HasSelection = false;
            base.OnDisable();
        }

        private bool GroupsAllowInteraction()
        {
            Transform current = transform;
            while (current != null)
            {
                CanvasGroup group = current.GetComponent<CanvasGroup>();
                if (group != null && group.enabled)
                {
                    if (!group.interactable)
                    {
                        return false;
                    }

                    if (group.ignoreParentGroups)
                    {
                        return true;
                    }
                }

                current = current.parent;
            }

            return true;
        }
    }
}
