// Stand-in for UnityEngine.Events' UnityAction (engine stand-in, not the real engine).
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
