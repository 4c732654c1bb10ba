// Stand-in for UnityEngine's Sprite (engine stand-in, not the real engine).
namespace UnityEngine
{
    // Every sprite is a placeholder, 100 x 100 pixels at 100 pixels per unit.
    public class Sprite : Object
    {
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(1f, 1f, 0.2f)); } }
    }
}
