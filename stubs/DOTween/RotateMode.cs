// Stand-in for DOTween's RotateMode enum (small working replacement, not the real library).
namespace DG.Tweening
{
    public enum RotateMode
    {
        // Shortest way to the end rotation (each axis turns at most 180 degrees).
        Fast = 0,
        // The whole way from the start angles to the end angles (0 -> 1080 is three turns).
        FastBeyond360 = 1,
        WorldAxisAdd = 2,
        LocalAxisAdd = 3,
    }
}
