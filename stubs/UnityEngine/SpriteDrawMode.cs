// Stand-in for UnityEngine's SpriteDrawMode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum SpriteDrawMode
    {
        Simple = 0,
        Sliced = 1,
        Tiled = 2
    }
}
