// Stand-in for UnityEngine.Events' UnityAction<T0> (engine stand-in, not the real engine).
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
