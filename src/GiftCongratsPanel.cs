/*
 * Shows the gift congratulations over a mask panel and closes itself when a timer posted with an
 * interval of 1 fires. An optional first argument sets m_NeedShowAd; with no argument, the value
 * from an earlier opening stays.
 */
using UnityEngine;

using Ixberex;

namespace SydaTia.Game
{
    public class GiftCongratsPanel : AbstractPanel
    {
        private bool m_NeedShowAd;

        protected override void OnOpen()
        {
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args.Length > 0)
            {
                m_NeedShowAd = (bool)(args[0]);
            }

            PlayGiftAnim();
        }

        private void PlayGiftAnim()
        {
            TMonoSingleton<Timer>.S.Post2Really(
                (count) => {

                    OnAnimFinish();

                }, 1);
        }

        protected void OnAnimFinish()
        {
            if (m_NeedShowAd)
            {
            }

            CloseSelfPanel();
        }
    }
}
