// Stand-in for the ad network SDK front (no ad network is reached; banners only log).
using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Front of the ad services. The one ads setting is read here: the environment variable
    /// GAME_ADS set to "off" turns ads off; anything else, or unset, leaves them on.
    /// </summary>
    public class AdsMgr : TSingleton<AdsMgr>
    {
        public const string ADS_SETTING_VARIABLE = "GAME_ADS";
        public const string ADS_OFF_VALUE = "off";

        private Dictionary<string, AdInterface> m_AdInterfaces = new Dictionary<string, AdInterface>();

        /// <summary>
        /// True unless the ads setting says "off". Read again on each query, so a change of the
        /// variable takes effect at the next question.
        /// </summary>
        public static bool isAdsOn
        {
            get
            {
                string value = Environment.GetEnvironmentVariable(ADS_SETTING_VARIABLE);
                return !string.Equals(value, ADS_OFF_VALUE, StringComparison.Ordinal);
            }
        }

        public void InitAllAdData()
        {
            m_AdInterfaces.Clear();
            Log.i("[Ads] Ad data initialised, ads " + (isAdsOn ? "on" : "off") + " (no ad network is reached).");
        }

        public AdInterface GetAdInterface(string name)
        {
            string key = name ?? string.Empty;
            AdInterface adInterface;
            if (!m_AdInterfaces.TryGetValue(key, out adInterface))
            {
                adInterface = new AdInterface(key);
                m_AdInterfaces.Add(key, adInterface);
            }

            return adInterface;
        }

        public void ShowBannerAd(string placementID, AdSize size, AdPosition position, int x = 0, int y = 0)
        {
            Log.i(string.Format("[Ads] Show banner {0}: size {1}, position {2}, offset ({3}, {4}).",
                placementID, size, position, x, y));
        }

        public void HideBannerAd(string placementID)
        {
            Log.i("[Ads] Hide banner " + placementID + ".");
        }
    }
}
