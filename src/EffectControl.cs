/*
 * Scene singleton that pools and plays a level's visual effects. InitPool must run first: it loads
 * the boom, lightning and success prefabs and registers a pool for each under the same names the
 * Play methods later allocate. Particle effects are cleared, reparented under m_EffectRoot,
 * recolored and played; the line-clear effect is only placed and rotated.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class EffectControl : TMonoSingleton<EffectControl>
    {
        [SerializeField]
        private Transform m_EffectRoot;

        private ResLoader m_ResLoader;

        public Transform effectRoot
        {
            get
            {
                return m_EffectRoot;
            }
        }

        public void InitPool()
        {
            m_ResLoader = ResLoader.Allocate("EffectControl");
            GameObject boomEffect = m_ResLoader.LoadSync("BoomEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BoomEffect", boomEffect, 50, 5);
            GameObject lightingEffect = m_ResLoader.LoadSync("LightingEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("LightingEffect", lightingEffect, 100, 10);
            GameObject successEffect = m_ResLoader.LoadSync("SuccessEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("SuccessEffect", successEffect, 10, 3);
        }

        public void PlayBlockEffect(Vector3 position, Color color)
        {
            GameObject effect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("BoomEffect");
            // Block blasts use the block's color as the particles' start color.
            PlayParticleSystem(effect, position, m_EffectRoot, color);
        }

        public void PlaySuccessEffect(Vector3 position)
        {
            GameObject effect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("SuccessEffect");
            PlayParticleSystem(effect, position, m_EffectRoot, Color.white);
        }

        public void PlayLineClearEffect(Vector3 position, bool isVertical)
        {
            GameObject effect = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("LightingEffect");
            effect.transform.SetParent(m_EffectRoot, true);
            effect.transform.position = position;
            if (isVertical)
            {
                // Vertical clears turn the same effect 90 degrees about z; the horizontal branch
                // resets to 0 because a pooled object may still carry the turn from an earlier
                // use.
                effect.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            }
            else
            {
                effect.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }

        protected void PlayParticleSystem(GameObject effect, Vector3 position, Transform root, Color startColor)
        {
            ParticleSystem particles = effect.GetComponent<ParticleSystem>();
            // Clear removes particles left from the object's previous use before it is moved and
            // played again.
            particles.Clear();
            particles.transform.SetParent(root, true);
            particles.transform.position = position;
            ParticleSystem.MainModule main = particles.main;
            main.startColor = startColor;
            particles.Play();
        }

        public void Clear()
        {
            // Walks this object's own children from last to first and recycles each; effects under
            // m_EffectRoot are included only when that root is this transform.
            int childCount = transform.childCount;
            for (int i = childCount - 1; i >= 0; i--)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(transform.GetChild(i).gameObject);
            }
        }

        public void InitEffectControl()
        {
            Log.i("InitEffectControl.");
        }
    }
}
