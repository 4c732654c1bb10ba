// Stand-in for the ad SDK's banner size (AdMob's standard banner, in density-independent pixels).
namespace Ixberex
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        private int m_Width;
        private int m_Height;

        private AdSize(int width, int height)
        {
            m_Width = width;
            m_Height = height;
        }

        public override string ToString()
        {
            return m_Width + "x" + m_Height;
        }
    }
}
