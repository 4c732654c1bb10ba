// Stand-in for UnityEngine's SpriteTileMode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum SpriteTileMode
    {
        Continuous = 0,
        Adaptive = 1
    }
}
