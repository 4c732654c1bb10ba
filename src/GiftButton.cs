/*
 * Shows whether the next gift is free or needs a video, with a countdown until it becomes free,
 * and asks the gift module for the gift on click. The display refreshes on a timer posted at 0.6
 * with a count of -1 and on the gift-state event. Both are released in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;


using Ixberex;

namespace SydaTia.Game
{
    public class GiftButton : MonoBehaviour
    {
        [SerializeField]
        private Button m_Button;

        [SerializeField]
        private GameObject m_FreeStateRoot;

        [SerializeField]
        private GameObject m_VideoStateRoot;

        [SerializeField]
        private Text m_TimeLabel;

        private int m_Timer;


        private void Awake()
        {
            m_Button.onClick.AddListener(OnClickButton);
            m_Timer = Timer.S.Post2Really(OnTimeTick, 0.6f, -1);
            TSingleton<EventSystem>.S.Register(EventID.OnGiftStateChange, OnGiftStateChange);
        }

        private void OnDestroy()
        {
            // Nothing is unregistered or cancelled while the application is quitting.
            if (MonoSingleton.isApplicationQuit)
            {
                return;
            }

            TSingleton<EventSystem>.S.UnRegister(EventID.OnGiftStateChange, OnGiftStateChange);

            if (m_Timer > 0)
            {
                Timer.S.Cancel(m_Timer);
                m_Timer = 0;
            }
        }

        private void OnGiftStateChange(int key, params object[] args)
        {
            UpdateUI();
        }

        private void UpdateUI()
        {
            float leftTime = GameMgr.S.giftModule.nextFreeLeftSecond;
            // Any time left shows the video state with the countdown. The seconds are truncated,
            // so 59.9 shows as 59.
            if (leftTime > 0)
            {
                m_TimeLabel.text = DateFormatHelper.FormatMaxUnitTimeOutTwo((int)leftTime);
                m_FreeStateRoot.SetActive(false);
                m_VideoStateRoot.SetActive(true);
            }
            else
            {
                m_FreeStateRoot.SetActive(true);
                m_VideoStateRoot.SetActive(false);
            }
        }

        private void OnTimeTick(int count)
        {
            UpdateUI();
        }

        private void OnClickButton()
        {
            GameMgr.S.giftModule.TryGetGift();
        }
    }
}
