// Stand-in for DOTween's Ease enum (small working replacement, not the real library).
namespace DG.Tweening
{
    public enum Ease
    {
        Linear = 1,
        OutQuad = 6,
        InOutQuad = 7,
        InOutCubic = 10,
    }
}
