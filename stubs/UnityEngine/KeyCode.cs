// Stand-in for UnityEngine's KeyCode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0,
        Escape = 27,
        Mouse0 = 323,
    }
}
