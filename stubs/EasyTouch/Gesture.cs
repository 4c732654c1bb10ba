// Stand-in for EasyTouch's Gesture (small working replacement, not the real library).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    // The touch handed to the On_TouchDown / On_TouchUp handlers.
    public class Gesture : BaseFinger
    {
        public Gesture(Vector2 screenPosition)
        {
            position = screenPosition;
        }
    }
}
