// Stand-in for UnityEngine's AudioClip (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class AudioClip : Object
    {
    }
}
