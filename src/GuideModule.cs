/*
 * Starts guide tracking through GuideMgr, but only when the app config has the guide switched on.
 */
using Ixberex;

namespace SydaTia.Game
{
    public class GuideModule : AbstractModule
    {
        public void StartGuide()
        {
            if (!AppConfig.S.isGuideActive)
                return;

            TMonoSingleton<GuideMgr>.S.StartGuideTrack();
        }

        protected override void OnComAwake()
        {
        }
    }
}
