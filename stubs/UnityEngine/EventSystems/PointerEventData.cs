// Stand-in for UnityEngine.EventSystems' PointerEventData (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int pointerId { get; } = PointerInputModule.kMouseLeftId;
    }
}
