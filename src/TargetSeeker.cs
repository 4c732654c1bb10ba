/*
 * Pooled sprite that flies in a straight line toward a target transform at a fixed speed, turning
 * to face its direction of travel. When it arrives, it calls the hit callback and returns itself
 * to the pool. If the target is gone, it returns to the pool without calling the callback.
 */
using UnityEngine;
using Ixberex;
using System;

namespace SydaTia.Game
{
    public class TargetSeeker : MonoBehaviour , ICacheAble
    {
        [SerializeField] private SpriteRenderer m_SpriteRenderer;
        [SerializeField] private Transform m_Target;
        [SerializeField] private float m_MaxSpeed = 10;

        private Action m_OnHitCallback;
        private bool m_IsCache;

        public Sprite sprite { set { m_SpriteRenderer.sprite = value; }}
        public Color color { set { m_SpriteRenderer.color = value; } }
        private Vector3 m_Speed;

        public bool cacheFlag
        {
            get { return m_IsCache; }
            set { m_IsCache = value; }
        }

        public void OnCacheReset()
        {
            m_Speed = Vector3.zero;
            m_Target = null;
            m_OnHitCallback = null;
        }

        /// <summary>
        /// Seek must be called after allocation. Without a target, the next Update sends the object
        /// straight back to the pool.
        /// </summary>
        public void Seek(Transform target, Action onHit)
        {
            m_Target = target;
            m_OnHitCallback = onHit;
        }

        private void Update()
        {
            // The object does nothing while it sits in the pool.
            if (m_IsCache)
            {
                return;
            }

            if (m_Target == null)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }
            else
            {
                Move(Time.deltaTime);
            }
        }

        public void Move(float dt)
        {
            Vector3 v = m_Target.position - transform.position;
            Vector3 speed = v.normalized * m_MaxSpeed;

            // Counts as arrived when this frame's step would reach or pass the target. For
            // example, at a speed of 10 and dt 0.1 the step is 1. A target 0.8 away is hit this
            // frame, while a target 1.5 away means the object simply moves.
            if ((speed * dt).sqrMagnitude > v.sqrMagnitude)
            {
                if (m_OnHitCallback != null)
                {
                    m_OnHitCallback();
                }
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
            }
            else
            {
                // Rotates around Z so that the sprite's x axis points along its direction of
                // motion.
                float angle = Mathf.Atan2(speed.y, speed.x) * Mathf.Rad2Deg;
                transform.rotation = Quaternion.Euler(0, 0, angle);
                transform.position = transform.position + speed * dt;
            }
        }
    }
}
