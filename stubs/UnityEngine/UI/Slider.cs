// Stand-in for UnityEngine.UI's Slider (engine stand-in, not the real engine).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    // From 0 to 1; a drag is not turned into a value.
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        [SerializeField] private SliderEvent m_OnValueChanged = new SliderEvent();

        public SliderEvent onValueChanged { get { return m_OnValueChanged; } }

        public virtual float value
        {
            get { return m_Value; }
            set
            {
                float newValue = Mathf.Clamp01(value);
                if (m_Value != newValue)
                {
                    m_Value = newValue;
                    m_OnValueChanged.Invoke(newValue);
                }
            }
        }

        public float normalizedValue
        {
            set { this.value = value; }
        }
    }
}
