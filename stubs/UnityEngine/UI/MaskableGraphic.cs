// Stand-in for UnityEngine.UI's MaskableGraphic (engine stand-in, not the real engine).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
    }
}
