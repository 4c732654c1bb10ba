// Stand-in for UnityEngine's Handheld (engine stand-in, not the real engine).
namespace UnityEngine
{
    public static class Handheld
    {
        // Counted on the device side (Device.vibrateCount).
        public static void Vibrate()
        {
            Device.vibrateCount++;
        }
    }
}
