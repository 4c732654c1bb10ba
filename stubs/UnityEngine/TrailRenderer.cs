// Stand-in for UnityEngine's TrailRenderer (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class TrailRenderer : Renderer
    {
    }
}
