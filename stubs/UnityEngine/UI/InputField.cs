// Stand-in for UnityEngine.UI's InputField (engine stand-in, not the real engine).
using UnityEngine.Events;

namespace UnityEngine.UI
{
    /// <summary>
    /// Setting text to null stores an empty string instead.
    /// </summary>
    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private SubmitEvent m_OnEndEdit = new SubmitEvent();

        public SubmitEvent onEndEdit { get { return m_OnEndEdit; } }

        public string text
        {
            get { return m_Text; }
            set { m_Text = value ?? string.Empty; }
        }
    }
}
