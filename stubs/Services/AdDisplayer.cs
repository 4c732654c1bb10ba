// Stand-in for the ad SDK's full-screen ad displayer (hands out builders; no ad network is reached).
namespace Ixberex
{
    public class AdDisplayer
    {
        public static DisplayerBuilder Builder()
        {
            return new DisplayerBuilder();
        }
    }
}
