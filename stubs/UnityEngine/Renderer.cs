// Stand-in for UnityEngine's Renderer (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }
}
