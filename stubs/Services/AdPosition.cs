// Stand-in for the ad SDK's banner position.
namespace Ixberex
{
    public enum AdPosition
    {
        Top,
    }
}
