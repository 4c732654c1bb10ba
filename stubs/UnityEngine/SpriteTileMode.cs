// Stand-in for UnityEngine's SpriteTileMode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum SpriteTileMode
    {
        Adaptive = 1
    }
}
