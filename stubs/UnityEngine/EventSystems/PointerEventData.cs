// Stand-in for UnityEngine.EventSystems' PointerEventData (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    // A left mouse button event.
    public class PointerEventData
    {
        public int pointerId { get; } = PointerInputModule.kMouseLeftId;
    }
}
