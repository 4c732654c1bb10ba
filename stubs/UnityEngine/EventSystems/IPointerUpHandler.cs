// Stand-in for UnityEngine.EventSystems' IPointerUpHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
