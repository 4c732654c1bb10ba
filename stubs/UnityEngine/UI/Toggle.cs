// Stand-in for UnityEngine.UI's Toggle (engine stand-in, not the real engine).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Changing isOn raises onValueChanged with the new value; a left click on an active, interactable toggle flips it.
    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private Graphic m_Graphic;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged
        {
            get { return m_OnValueChanged; }
            set { m_OnValueChanged = value; }
        }

        // The check mark, shown only while on.
        public Graphic graphic
        {
            get { return m_Graphic; }
            set
            {
                m_Graphic = value;
                ShowGraphic();
            }
        }

        public bool isOn
        {
            get { return m_IsOn; }
            set { Set(value, true); }
        }

        public void SetIsOnWithoutNotify(bool value)
        {
            Set(value, false);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
            {
                return;
            }

            if (!IsActive() || !IsInteractable())
            {
                return;
            }

            isOn = !isOn;
        }

        private void Set(bool value, bool sendCallback)
        {
            if (m_IsOn == value)
            {
                return;
            }

            m_IsOn = value;
            ShowGraphic();
            if (sendCallback)
            {
                m_OnValueChanged.Invoke(m_IsOn);
            }
        }

        private void ShowGraphic()
        {
            if (m_Graphic != null)
            {
                m_Graphic.enabled = m_IsOn;
            }
        }
    }
}
