using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of pooled components: OnReset2Cache runs when the object is recycled into its pool.
    /// </summary>
    public class PoolObjectComponent : MonoBehaviour
    {
        public virtual void OnReset2Cache()
        {
        }
    }
}
