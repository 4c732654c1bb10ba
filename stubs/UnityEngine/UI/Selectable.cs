// Stand-in for UnityEngine.UI's Selectable (engine stand-in, not the real engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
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
                m_Interactable = value;
                m_HasSelection &= value;
            }
        }

        public Graphic targetGraphic { get { return m_TargetGraphic; } }

        protected SelectionState currentSelectionState
        {
            get
            {
                return !IsInteractable() ? SelectionState.Disabled : m_IsPointerDown ? SelectionState.Pressed
                    : m_HasSelection ? SelectionState.Selected : m_IsPointerInside ? SelectionState.Highlighted : SelectionState.Normal;
            }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (IsInteractable())
            {
                m_HasSelection = true;
            }
            m_IsPointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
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

        protected override void OnDisable()
        {
            m_IsPointerInside = false;
            m_IsPointerDown = false;
            m_HasSelection = false;
            base.OnDisable();
        }
    }
}
