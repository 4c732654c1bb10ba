// Stand-in for DOTween's Ease enum (small working replacement, not the real library).
namespace DG.Tweening
{
    // Values keep the real library's numbers. Unset (the default of a serialized field) means the default ease, OutQuad.
    public enum Ease
    {
        Unset = 0,
        Linear = 1,
        InQuad = 5,
        OutQuad = 6,
        InOutQuad = 7,
        InCubic = 8,
        OutCubic = 9,
        InOutCubic = 10,
        OutBack = 27,
    }
}
