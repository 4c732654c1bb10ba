/*
 * Serializable ad settings: a master enable flag and separate interstitial and rewarded cool-downs
 * defaulting to 30, plus plain per-unit fields with separate Android and iOS unit IDs.
 */
using System;

namespace Ixberex {
    /// <summary>
    /// 广告配置文件
    /// </summary>
    [Serializable]
    public class AdsConfig
    {
        public WeSdkAdsConfig weSdkAdsConfig;
        public bool isEnable = true;

        public float interstitialAdCoolingTime = 30f;
        public float rewardedVideoAdCoolingTime = 30f;
    }

    public class AdsUnitConfig
    {
        public string Id;
        public int AdType;
        public string AdInterface;
        public string AdPlatform;
        public int Ecpm;
        public string UnitIDAndroid;
        public string UnitIDIos;
        
    }

}
