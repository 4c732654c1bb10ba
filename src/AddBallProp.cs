/*
 * A falling pickup that turns into an extra ball: PropControl drops it with Move2BottomEdge, and
 * later Apply adds a ball at its world position and returns it to the pool.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class AddBallProp : MonoBehaviour
    {
        [SerializeField]
        private SpriteRenderer m_Renderer;

        public void Move2BottomEdge(float bottom, float speed, Ease ease)
        {
            // Half the sprite height is added so the sprite's lower edge, not its center, stops at
            // bottom; the tween time is distance over speed, e.g. 6 units at speed 12 takes 0.5 s.
            bottom += m_Renderer.sprite.bounds.size.y * 0.5f;
            float distance = transform.localPosition.y - bottom;
            transform.DOLocalMoveY(bottom, distance / speed).SetEase(ease);
        }

        public void Apply()
        {
            TMonoSingleton<LevelControl>.S.ballControl.AddNewBall(transform.position);
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
