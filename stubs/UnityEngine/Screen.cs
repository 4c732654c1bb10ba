// Stand-in for UnityEngine's Screen (engine stand-in, not the real engine).
namespace UnityEngine
{
    // A portrait phone screen of 720 x 1280 pixels unless the host sets another size.
    public static class Screen
    {
        private static int s_Width = 720;
        private static int s_Height = 1280;
        private static bool s_FullScreen = true;

        public static int width
        {
            get { return s_Width; }
            internal set { s_Width = value; }
        }

        public static int height
        {
            get { return s_Height; }
            internal set { s_Height = value; }
        }

        public static bool fullScreen
        {
            get { return s_FullScreen; }
            set { s_FullScreen = value; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
            s_FullScreen = fullscreen;
        }
    }
}
