/*
 * Gates a free gift behind a cooldown measured in seconds. The next allowed time is loaded from
 * PlayerPrefs at awake, and no stored value means a gift is available now. Each gift sent moves
 * that time FREE_TIME seconds ahead, saves it and opens the congratulations panel.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class GiftModule : AbstractModule
    {
        const string KEY_NEXT_FREE_TIME = "next_free_gift";

        /// <summary>
        /// Cooldown in seconds between free gifts.
        /// </summary>
        const int FREE_TIME = 120;

        protected long m_NextFreeTime;

        #region OnModuleInit
        protected override void OnComAwake()
        {
            // Stored as a string because PlayerPrefs has no long setter; -1 marks that no time has
            // been saved.
            long nextTime = long.Parse(PlayerPrefs.GetString(KEY_NEXT_FREE_TIME, "-1"));
            if (nextTime < 0)
            {
                nextTime = Helper.GetCurrentTimeSecond();
            }
            m_NextFreeTime = nextTime;
        }
        #endregion

        #region Properity
        public bool isTime2FreeGift
        {
            get
            {
                return nextFreeLeftSecond <= 0;
            }
        }

        public long nextFreeTime
        {
            get
            {
                return m_NextFreeTime;
            }
        }

        public long nextFreeLeftSecond
        {
            get
            {
                long current = Helper.GetCurrentTimeSecond();
                // Clamped at zero, so an elapsed cooldown reads 0 and isTime2FreeGift turns true.
                // Example: next time 1000 and now 940 give 60 seconds left.
                if (current > m_NextFreeTime) return 0;

                return m_NextFreeTime - current;
            }
        }
        #endregion

        #region TryGetGift
        public void TryGetGift()
        {
            if(isTime2FreeGift)
            {
                SendGift(false);
            }
        }
        #endregion

        #region OnAdFinishedEvent
        void OnAdFinishedEvent(bool isShow, bool isReward, string reward)
        {
            // A callback without a reward shows a message and grants nothing; a rewarded one sends
            // the gift without the cooldown check that TryGetGift makes.
            if(!isReward)
            {
                TSingleton<FloatMessage>.S.ShowMsg("Sorry, Ads not ready.");
                return;
            }

            SendGift(false);
        }
        #endregion
        
        #region SendGift
        private void SendGift(bool showAd)
        {
            // The new time is set and announced before it is saved and before the panel opens.
            m_NextFreeTime = Helper.GetCurrentTimeSecond() + FREE_TIME;
            TSingleton<EventSystem>.S.Send(EventID.OnGiftStateChange);
            PlayerPrefs.SetString(KEY_NEXT_FREE_TIME, m_NextFreeTime.ToString());
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GiftCongratsPanel, showAd);
        }
        #endregion
    }
}
