// Stand-in for UnityEngine.EventSystems' IPointerDownHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
