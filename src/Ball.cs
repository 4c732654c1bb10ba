/*
 * Runs one pooled 2D ball that switches between two modes: a dynamic physics flight started by
 * Shoot, and kinematic DOTween moves that place it. m_IsSimulation marks the flight, so Shoot,
 * SpeedUp and OnHitBottom only act in the right mode. A ball that touches the bottom while moving
 * down freezes, rests on the floor and hands itself to the level's ball control. OnReset2Cache
 * clears tweens and physics when the pool takes it back.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    using DG.Tweening;

    public class Ball : PoolObjectComponent
    {
        [SerializeField] private Rigidbody2D m_Rigidbody;
        [SerializeField] private Collider2D m_Collider;
        [SerializeField] private SpriteRenderer m_Renderer;
        [SerializeField] private TrailRenderer m_TrailRender;

        private bool m_IsSimulation;

        public bool isSimulation { get { return m_IsSimulation; } }
        /// <summary>
        /// Half the sprite renderer's width: a width of 0.3 gives 0.15, which is also the height
        /// the ball rests at above the floor.
        /// </summary>
        public float radium { get { return m_Renderer.size.x * 0.5f; } }

        /// <summary>
        /// Stops velocity and collisions before tweening. It returns the tween time so the caller
        /// can wait for the slowest ball.
        /// </summary>
        public float ForceFinishSimulation(Vector3 localPosition,float speed,Ease easeType)
        {
            m_Rigidbody.velocity = Vector2.zero;
            m_Collider.enabled = false;
            m_IsSimulation = false;

            return Move2LocalPositionAsSpeed(localPosition, speed, easeType);
        }

        public void Shoot(Vector2 dir,float speedScale)
        {
            if (m_IsSimulation)
                return;

            m_Rigidbody.isKinematic = false;
            m_Collider.enabled = true;

            // The direction is expected to be normalized, as the caller does. For example, a
            // ballSpeed of 10 and a scale of 1.5 launch the ball at 15 units per second.
            m_Rigidbody.velocity = dir * GameplayConfig.S.ballSpeed * speedScale;
            m_IsSimulation = true;

            // The trail stays off during physics flight and is turned back on only by
            // Move2LocalPositionAsSpeed.
            if (m_TrailRender != null)
                m_TrailRender.enabled = false;
        }

        public void SpeedUp(float speedScale)
        {
            if (!m_IsSimulation)
                return;

            // Multiplies the current velocity, so repeated calls compound: a scale of 2 applied
            // twice gives four times the speed.
            Vector2 vel = m_Rigidbody.velocity * speedScale;
            m_Rigidbody.velocity = vel;
        }

        public void Move2LocalPositionAsTime(Vector3 localPosition, float time,Ease easeType)
        {
            m_Rigidbody.isKinematic = true;

            // A negative time teleports the ball with no tween; ResetBallPosition passes -1 for
            // this.
            if(time < 0)
            {
                transform.localPosition = localPosition;
                return;
            }

            transform.DOLocalMove(localPosition, time).SetEase(easeType);
        }

        public float Move2LocalPositionAsSpeed(Vector3 localPosition, float speed, Ease easeType)
        {
            m_Rigidbody.isKinematic = true;

            // A negative speed teleports the ball and reports zero time.
            if(speed < 0)
            {
                transform.localPosition = localPosition;
                return 0;
            }

            Vector3 dir = localPosition - transform.localPosition;
            float dis = dir.magnitude;
            // Duration is distance over speed: 3 units at 6 per second gives 0.5 s. The returned
            // time leaves out the random 0.1–0.2 s start delay.
            float time = dis / speed;
            float startTime = RandomHelper.Range(0.1f, 0.2f);

            transform.DOLocalMove(localPosition, time).SetEase(easeType).SetDelay(startTime);

            if (m_TrailRender != null)
                m_TrailRender.enabled = true;

            return time;
        }

        public void OnHitBottom()
        {
            if (!m_IsSimulation)
                return;

            // Only a ball moving down is caught, so a ball that touches the bottom on its way up
            // keeps flying.
            if (m_Rigidbody.velocity.y < 0)
            {
                m_Rigidbody.isKinematic = true;
                m_Rigidbody.velocity = Vector2.zero;
                m_Rigidbody.Sleep();
                m_IsSimulation = false;

                Vector3 pos = transform.localPosition;
                // Setting y to the radius puts the ball's lowest point on the parent's local y =
                // 0.
                pos.y = radium;
                transform.localPosition = pos;

                LevelControl.S.ballControl.RecycleBall(this);
            }
        }

        public override void OnReset2Cache()
        {
            // Kills tweens without completing them, so a pooled ball is not moved later by an old
            // tween.
            transform.DOKill(false);
            m_Rigidbody.velocity = Vector2.zero;
            m_Rigidbody.isKinematic = true;
            m_Collider.enabled = false;
            m_IsSimulation = false;
        }
    }
}
