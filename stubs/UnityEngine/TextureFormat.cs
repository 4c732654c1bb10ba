// Stand-in for UnityEngine's TextureFormat (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5
    }
}
