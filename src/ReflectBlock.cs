/*
 * Implements a block that only spins and plays a knock sound when hit. It never loses count and
 * shows no counter label.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class ReflectBlock : Block
    {
        [SerializeField]
        private float m_RotateSpeed = 100;

        protected override bool CheckNeedBindText()
        {
            return false;
        }

        protected override void OnBallHit(Ball ball)
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("knock");
        }

        public override void OnReset2Cache()
        {
            base.OnReset2Cache();
        }

        private void Update()
        {
            // Rotates about the negative z axis at m_RotateSpeed degrees per second. This is
            // independent of frame rate through Time.deltaTime.
            transform.Rotate(-Vector3.forward * m_RotateSpeed * Time.deltaTime);
        }

        /// <summary>
        /// The new speed takes effect from the next Update. It resets only when the serialized
        /// default is reloaded.
        /// </summary>
        public void SetRotateSpeed(float speed)
        {
            m_RotateSpeed = speed;
        }

    }
}
