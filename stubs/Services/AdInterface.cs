// Stand-in for an ad network's ad unit interface (ready unless the ads setting turns ads off).
namespace Ixberex
{
    public class AdInterface
    {
        private string m_Name;

        public AdInterface(string name)
        {
            m_Name = name;
        }

        public bool isAdReady
        {
            get { return AdsMgr.isAdsOn; }
        }

        public bool CheckIsAdReady(string platform)
        {
            bool isReady = AdsMgr.isAdsOn;
            Log.i(string.Format("[Ads] {0} on {1} ready: {2}.", m_Name, platform, isReady));
            return isReady;
        }
    }
}
