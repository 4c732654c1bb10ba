// Stand-in for DOTween's LoopType enum (small working replacement, not the real library).
namespace DG.Tweening
{
    public enum LoopType
    {
        Yoyo = 1,
    }
}
