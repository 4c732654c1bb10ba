// Stand-in for UnityEngine's Screen (engine stand-in, not the real engine).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; } = 720;

        public static int height { get; } = 1280;
    }
}
