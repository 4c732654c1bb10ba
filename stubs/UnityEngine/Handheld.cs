// Stand-in for UnityEngine's Handheld (engine stand-in, not the real engine).
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate()
        {
            Device.vibrateCount++;
        }
    }
}
