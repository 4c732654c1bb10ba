using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of plain scene components that need to know whether the application is quitting
    /// (objects torn down at quit must not reach singletons that are going away).
    /// </summary>
    public class MonoSingleton : MonoBehaviour
    {
        public static bool isApplicationQuit { get; internal set; }
    }
}
