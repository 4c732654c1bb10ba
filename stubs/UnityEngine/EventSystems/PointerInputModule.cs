// Stand-in for UnityEngine.EventSystems' PointerInputModule (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    // Only its pointer ids for the mouse buttons are used.
    public abstract class PointerInputModule : UIBehaviour
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
        public const int kMouseMiddleId = -3;
        public const int kFakeTouchesId = -4;
    }
}
