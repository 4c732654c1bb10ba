// Stand-in for DOTween's TweenCallback delegate (small working replacement, not the real library).
namespace DG.Tweening
{
    public delegate void TweenCallback();
}
