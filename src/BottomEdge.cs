/*
 * Trigger at the bottom of the play area that tells any Ball entering it that it hit the bottom;
 * other colliders are ignored.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class BottomEdge : MonoBehaviour
    {
        private Collider2D m_Collider;

        private void OnTriggerEnter2D(Collider2D collision)
        {
            Ball ball = collision.GetComponent<Ball>();
            if (ball != null)
            {
                ball.OnHitBottom();
            }
        }
    }
}
