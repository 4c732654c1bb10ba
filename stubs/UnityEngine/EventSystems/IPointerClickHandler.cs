// Stand-in for UnityEngine.EventSystems' IPointerClickHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
