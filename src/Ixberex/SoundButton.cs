using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// The click sound of the buttons: defaultClickSound is the sound of a button that names none.
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        public static string defaultClickSound;
    }
}
