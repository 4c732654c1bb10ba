// Stand-in for UnityEngine.EventSystems' IPointerEnterHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }
}
