// Stand-in for EasyTouch's BaseFinger (small working replacement, not the real library).
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class BaseFinger
    {
        // Screen position of the touch, in pixels.
        public Vector2 position;
    }
}
