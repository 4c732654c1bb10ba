// Stand-in for the social/store SDK front (no store page is opened and nothing is posted; shares are counted).
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    public class SocialMgr : TSingleton<SocialMgr>
    {
        public const string APPLICATION_IDENTIFIER = "com.sydatia.ballblocks";
        private const string STORE_DETAIL_PAGE_URL = "https://store.example.com/apps/details?id=";
        private const string SHARE_TIME_KEY = "SocialMgr_ShareTime";

        public string GetMarketDetailPageURL()
        {
            return STORE_DETAIL_PAGE_URL + APPLICATION_IDENTIFIER;
        }

        public void OpenMarketRatePage()
        {
            Log.i("[Social] Open store rate page: " + GetMarketDetailPageURL());
        }

        /// <summary>
        /// The share text for a language key, from the language table; null when the table has none
        /// (the table logs the missing key).
        /// </summary>
        public string GetRandomLanguageConfig(string key)
        {
            return TDLanguageTable.Get(key);
        }

        public void ShareTextWithURL(string text, string imagePath, string url)
        {
            int shareTime = GetShareTime() + 1;
            PlayerPrefs.SetInt(SHARE_TIME_KEY, shareTime);
            Log.i(string.Format("[Social] Share #{0}: \"{1}\" image \"{2}\" url {3}", shareTime, text, imagePath, url));
            EventSystem.S.Send(EngineEventID.OnShare2Social);
        }

        public int GetShareTime()
        {
            return PlayerPrefs.GetInt(SHARE_TIME_KEY, 0);
        }
    }
}
