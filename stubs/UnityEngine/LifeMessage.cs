// Engine stand-in's own list of the life-cycle messages it sends (Unity's player sends the same by name).
namespace UnityEngine
{
    internal enum LifeMessage
    {
        Awake,
        OnEnable,
        Start,
        Update,
        LateUpdate,
        OnDisable,
        OnDestroy,
        OnApplicationFocus,
        OnApplicationPause,
        OnApplicationQuit,
    }
}
