using System;

namespace Ixberex
{
    /// <summary>
    /// One adapter's settings. The adapter with the higher priority is preferred.
    /// </summary>
    [Serializable]
    public class SDKAdapterConfig
    {
        public int priority;
    }
}
