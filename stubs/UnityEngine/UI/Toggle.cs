// Stand-in for UnityEngine.UI's Toggle (engine stand-in, not the real engine).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        [SerializeField] private ToggleEvent m_OnValueChanged = new ToggleEvent();

        public ToggleEvent onValueChanged { get { return m_OnValueChanged; } }

        public bool isOn
        {
            get { return m_IsOn; }
            // Unlike Unity's Toggle, no group or checkmark graphic is updated here.
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    m_OnValueChanged.Invoke(value);
                }
            }
        }
    }
}
