/*
 * Base SDK adapter that stores its adapter config on init and ranks itself by that config's
 * priority, or 0 while no config is stored.
 */
namespace Ixberex
{
    public class AbstractSDKAdapter : ISDKAdapter
    {
        protected SDKAdapterConfig m_AdapterConfig;

        /// <summary>
        /// 获取本类的优先级分数
        /// </summary>
        public int GetPriorityScore()
        {
            if (m_AdapterConfig == null)
                return 0;

            return m_AdapterConfig.priority;
        }

        public bool InitWithConfig(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            m_AdapterConfig = adapterConfig;

            // The config is stored before the hook runs, so overrides can read it.
            return DoAdapterInit(config, adapterConfig);
        }

        protected virtual bool DoAdapterInit(SDKConfig config, SDKAdapterConfig adapterConfig)
        {
            return true;
        }
    }
}
