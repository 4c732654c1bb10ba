// Stand-in for UnityEngine's KeyCode (engine stand-in, not the real engine).
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
    }
}
