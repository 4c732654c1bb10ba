// Stand-in for UnityEngine.EventSystems' PointerEventData (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    // One pointer's event: which pointer (touch id, or PointerInputModule's mouse ids), where in screen pixels,
    // which button.
    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        private int m_PointerId = PointerInputModule.kMouseLeftId;
        private Vector2 m_Position;
        private Vector2 m_PressPosition;
        private Vector2 m_Delta;
        private InputButton m_Button = InputButton.Left;
        private int m_ClickCount;
        private float m_ClickTime;

        public PointerEventData()
        {
        }

        public int pointerId
        {
            get { return m_PointerId; }
            set { m_PointerId = value; }
        }

        public Vector2 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Vector2 pressPosition
        {
            get { return m_PressPosition; }
            set { m_PressPosition = value; }
        }

        public Vector2 delta
        {
            get { return m_Delta; }
            set { m_Delta = value; }
        }

        public InputButton button
        {
            get { return m_Button; }
            set { m_Button = value; }
        }

        public int clickCount
        {
            get { return m_ClickCount; }
            set { m_ClickCount = value; }
        }

        public float clickTime
        {
            get { return m_ClickTime; }
            set { m_ClickTime = value; }
        }
    }
}
