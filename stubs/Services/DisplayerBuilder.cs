// Stand-in for the ad SDK's displayer builder (an ad completes at once as watched, or fails at once with ads off).
using System;

namespace Ixberex
{
    public class DisplayerBuilder
    {
        private string m_PlacementID;
        private string m_RewardID;
        private bool m_ForceShow;
        private Action<bool, bool, string> m_OnAdShowResultCallback;

        public DisplayerBuilder SetPlacementID(string id)
        {
            m_PlacementID = id;
            return this;
        }

        public DisplayerBuilder SetOnAdShowResultCallback(Action<bool, bool, string> callback)
        {
            m_OnAdShowResultCallback = callback;
            return this;
        }

        public DisplayerBuilder SetForceShow(bool force)
        {
            m_ForceShow = force;
            return this;
        }

        public DisplayerBuilder SetRewardID(string rewardID)
        {
            m_RewardID = rewardID;
            return this;
        }

        /// <summary>
        /// With ads on, the ad is watched to the end and rewarded at once: (true, true, rewardID).
        /// With ads off, nothing is shown: (false, false, rewardID).
        /// </summary>
        public void Show(string tag)
        {
            bool isShown = AdsMgr.isAdsOn;
            if (isShown)
            {
                Log.i(string.Format("[Ads] Ad {0} (tag {1}, reward {2}, force {3}) watched and rewarded.",
                    m_PlacementID, tag, m_RewardID, m_ForceShow));
            }
            else
            {
                Log.i(string.Format("[Ads] Ad {0} (tag {1}, reward {2}, force {3}) not shown: ads are off.",
                    m_PlacementID, tag, m_RewardID, m_ForceShow));
            }

            if (m_OnAdShowResultCallback != null)
            {
                m_OnAdShowResultCallback(isShown, isShown, m_RewardID);
            }
        }
    }
}
