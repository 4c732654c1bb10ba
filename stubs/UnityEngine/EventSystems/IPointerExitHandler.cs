// Stand-in for UnityEngine.EventSystems' IPointerExitHandler (engine stand-in, not the real engine).
namespace UnityEngine.EventSystems
{
    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }
}
