// Stand-in for UnityEngine.UI's Selectable (engine stand-in, not the real engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        protected enum SelectionState
        {
            Normal = 0,
            Pressed = 2,
            Disabled = 4
        }

        [SerializeField] private bool m_Interactable = true;
        [SerializeField] private Graphic m_TargetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Graphic targetGraphic { get { return m_TargetGraphic; } }

        protected SelectionState currentSelectionState
        {
            // The pointer handlers below are empty, so this state is only ever Normal or Disabled;
            // in Unity they also track presses and hovering.
            get { return IsInteractable() ? SelectionState.Normal : SelectionState.Disabled; }
        }

        public virtual bool IsInteractable()
        {
            return m_Interactable;
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
        }

        public virtual void OnPointerEnter(PointerEventData eventData)
        {
        }

        public virtual void OnPointerExit(PointerEventData eventData)
        {
        }
    }
}
