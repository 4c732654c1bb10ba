// Stand-in for UnityEngine's RigidbodyType2D (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum RigidbodyType2D
    {
        Dynamic = 0,
        Kinematic = 1
    }
}
