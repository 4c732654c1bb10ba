namespace Ixberex
{
    /// <summary>
    /// The beginner guide. The game has no guide steps, so tracking only marks the guide as
    /// started.
    /// </summary>
    public class GuideMgr : TMonoSingleton<GuideMgr>
    {
        private bool m_IsTracking;

        public void StartGuideTrack()
        {
            if (m_IsTracking)
            {
                return;
            }

            m_IsTracking = true;
            Log.i("GuideMgr: guide tracking started");
        }
    }
}
