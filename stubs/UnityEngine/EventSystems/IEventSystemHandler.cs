// Stand-in for UnityEngine.EventSystems' IEventSystemHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    // Base of the pointer handler interfaces.
    public interface IEventSystemHandler
    {
    }
}
