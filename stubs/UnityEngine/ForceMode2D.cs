// Stand-in for UnityEngine's ForceMode2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum ForceMode2D
    {
        Force = 0,
        Impulse = 1
    }
}
