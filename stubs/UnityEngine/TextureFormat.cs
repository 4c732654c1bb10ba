// Stand-in for UnityEngine's TextureFormat (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Values as in Unity. The 8-bit formats keep each channel in steps of 1/255.
    public enum TextureFormat
    {
        Alpha8 = 1,
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5,
        BGRA32 = 14,
        RGBAHalf = 17,
        RGBAFloat = 20
    }
}
