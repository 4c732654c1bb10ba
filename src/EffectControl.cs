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
            GameObject p = m_ResLoader.LoadSync("BoomEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("BoomEffect", p, 50, 5);
            GameObject p2 = m_ResLoader.LoadSync("LightingEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("LightingEffect", p2, 100, 10);
            GameObject p3 = m_ResLoader.LoadSync("SuccessEffect") as GameObject;
            TMonoSingleton<GameObjectPoolMgr>.S.AddPool("SuccessEffect", p3, 10, 3);
        }

        public void PlayBlockEffect(Vector3 position, Color color)
        {
            GameObject gameObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("BoomEffect");
            PlayParticleSystem(gameObject, position, m_EffectRoot, color);
        }

        public void PlaySuccessEffect(Vector3 position)
        {
            GameObject gameObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("SuccessEffect");
            PlayParticleSystem(gameObject, position, m_EffectRoot, Color.white);
        }

        public void PlayLineClearEffect(Vector3 position, bool isVertical)
        {
            GameObject gameObject = TMonoSingleton<GameObjectPoolMgr>.S.Allocate("LightingEffect");
            gameObject.transform.SetParent(m_EffectRoot, true);
            gameObject.transform.position = position;
            if (isVertical)
            {
                gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 90f);
            }
            else
            {
                gameObject.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }

        protected void PlayParticleSystem(GameObject p, Vector3 position, Transform root, Color startColor)
        {
            ParticleSystem component = p.GetComponent<ParticleSystem>();
            component.Clear();
            component.transform.SetParent(root, true);
            component.transform.position = position;
            ParticleSystem.MainModule main = component.main;
            main.startColor = startColor;
            component.Play();
        }

        public void Clear()
        {
            int childCount = base.transform.childCount;
            for (int num = childCount - 1; num >= 0; num--)
            {
                TMonoSingleton<GameObjectPoolMgr>.S.Recycle(base.transform.GetChild(num).gameObject);
            }
        }

        public void InitEffectControl()
        {
            Log.i("InitEffectControl.");
        }
    }
}
