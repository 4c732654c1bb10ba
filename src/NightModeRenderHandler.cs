/*
 * Swaps an asset between its day and night resource names. On each day-mode event it loads the
 * matching name asynchronously and hands the result to UpdateRenderer, which subclasses override
 * to put the asset on their component. The loader is created on the first event, reused after that
 * and recycled on destroy.
 */
using UnityEngine;

using Ixberex;

namespace SydaTia.Game
{
    public class NightModeRenderHandler : MonoBehaviour
    {
        [SerializeField]
        private string m_NightModeRes;

        [SerializeField]
        private string m_DayModeRes;

        private ResLoader m_Loader;

        private void Awake()
        {
            TSingleton<EventSystem>.S.Register(EventID.OnDayModeUpdate, OnDayModeUpdate);
        }

        private void OnDestroy()
        {
            TSingleton<EventSystem>.S.UnRegister(EventID.OnDayModeUpdate, OnDayModeUpdate);

            if (m_Loader != null)
            {
                m_Loader.Recycle2Cache();
                m_Loader = null;
            }
        }

        private void OnDayModeUpdate(int key, params object[] args)
        {
            bool isNightMode = GameMgr.S.databaseModule.isNightMode;

            if (m_Loader == null)
            {
                m_Loader = ResLoader.Allocate();
            }
            else
            {
                // A reused loader first releases what it loaded for the previous mode.
                m_Loader.ReleaseAllRes();
            }
            
            if (isNightMode)
            {
                m_Loader.Add2Load(m_NightModeRes, OnResLoadFinish, true);
            }
            else
            {
                m_Loader.Add2Load(m_DayModeRes, OnResLoadFinish, true);
            }

            m_Loader.LoadAsync();
        }

        protected void OnResLoadFinish(bool result, IRes res)
        {
            // A failed load leaves the current renderer unchanged.
            if (!result)
            {
                return;
            }

            UpdateRenderer(res);
        }

        protected virtual void UpdateRenderer(IRes res)
        {

        }
    }
}
