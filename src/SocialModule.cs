/*
 * Social ranking hook. On init it subscribes to the SDK login and score-refresh events and
 * refreshes the rank info, and it refreshes again after each login. The two user lookups return
 * null.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class SocialModule : TSingleton<SocialModule>
    {
        public void InitSocialModule()
        {
            TSingleton<EventSystem>.S.Register(SDKEventID.OnFBLoginEvent, OnFBLoginEvent);
            TSingleton<EventSystem>.S.Register(SDKEventID.OnFBRefreshRankScoreEvent, OnFBRefreshScoreEvent);

            RefreshRankInfo();
        }


        public void SyncScore2Social(int score)
        {
        }

        public UserInfoBase GetNextUserInfoBeyondScore(int score)
        {
            return null;
        }

        public UserInfoBase GetSelfUserInfo()
        {
            return null;
        }

        protected void OnFBLoginEvent(int key, params object[] args)
        {
            RefreshRankInfo();
        }

        protected void OnFBRefreshScoreEvent(int key, params object[] args)
        {
        }

        protected void RefreshRankInfo()
        {
        }
    }
}
