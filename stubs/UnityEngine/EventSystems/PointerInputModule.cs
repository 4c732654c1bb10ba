// Stand-in for UnityEngine.EventSystems' PointerInputModule (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public abstract class PointerInputModule : UIBehaviour
    {
        public const int kMouseLeftId = -1;
        public const int kMouseRightId = -2;
    }
}
