using System;

namespace Ixberex
{
    /// <summary>
    /// The WeSdk ad network's part of AdsConfig.
    /// </summary>
    [Serializable]
    public class WeSdkAdsConfig
    {
    }
}
