// Stand-in for EasyTouch's EasyTouch class (small working replacement, not the real library).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    // Turns the engine stand-in's touches (Device.onTouchDown / onTouchUp) into On_TouchDown / On_TouchUp,
    // while instance.enable is true. A plain object: nothing in the scene needs it.
    public class EasyTouch
    {
        public delegate void TouchDownHandler(Gesture gesture);

        public delegate void TouchUpHandler(Gesture gesture);

        public static event TouchDownHandler On_TouchDown;

        public static event TouchUpHandler On_TouchUp;

        private static EasyTouch m_Instance;

        // While false, touches raise nothing.
        public bool enable = true;

        static EasyTouch()
        {
            Device.onTouchDown += OnDeviceTouchDown;
            Device.onTouchUp += OnDeviceTouchUp;
        }

        // Created on first use.
        public static EasyTouch instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new EasyTouch();
                }

                return m_Instance;
            }
        }

        private static void OnDeviceTouchDown(Vector2 screenPosition)
        {
            TouchDownHandler handler = On_TouchDown;
            if (handler != null && instance.enable)
            {
                handler(new Gesture(screenPosition));
            }
        }

        private static void OnDeviceTouchUp(Vector2 screenPosition)
        {
            TouchUpHandler handler = On_TouchUp;
            if (handler != null && instance.enable)
            {
                handler(new Gesture(screenPosition));
            }
        }
    }
}
