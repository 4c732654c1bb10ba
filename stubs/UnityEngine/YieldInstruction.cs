// Stand-in for UnityEngine's YieldInstruction (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class YieldInstruction
    {
    }
}
