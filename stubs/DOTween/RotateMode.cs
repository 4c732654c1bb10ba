// Stand-in for DOTween's RotateMode enum (small working replacement, not the real library).
namespace DG.Tweening
{
    public enum RotateMode
    {
        Fast = 0,
        FastBeyond360 = 1,
    }
}
