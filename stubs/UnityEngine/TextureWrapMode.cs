// Stand-in for UnityEngine's TextureWrapMode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum TextureWrapMode
    {
        Repeat = 0,
        Clamp = 1
    }
}
