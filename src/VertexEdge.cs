/*
 * Collision handler that nudges simulated balls off a flat path: when a ball's vertical speed
 * after hitting this edge lies within 0.001 of zero, it gets 0.05 more vertical speed; other
 * bodies and non-simulated balls are left as they are.
 */
using UnityEngine;

namespace SydaTia.Game
{
    public class VertexEdge : MonoBehaviour
    {
        private void OnCollisionEnter2D(Collision2D collision)
        {
            Rigidbody2D rigidbody = collision.rigidbody;
            if (rigidbody != null)
            {
                Vector2 velocity = rigidbody.velocity;
                if (!(velocity.y < -0.001f) && !(velocity.y > 0.001f))
                {
                    Ball ball = rigidbody.GetComponent<Ball>();
                    if (ball != null)
                    {
                        if (ball.isSimulation)
                        {
                            // In this branch velocity.y is at most 0.001, so the push is downward
                            // unless it is exactly 0.001; e.g. 0.0005 becomes -0.0495.
                            if (velocity.y < 0.001f)
                            {
                                velocity.y -= 0.05f;
                            }
                            else
                            {
                                velocity.y += 0.05f;
                            }
                            rigidbody.velocity = velocity;
                        }
                    }
                }
            }
        }
    }
}
