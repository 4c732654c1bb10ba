using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Pool strategy for UI objects (labels that tweens scale and move): an object leaves and
    /// enters the pool with unit scale and no rotation, and a recycled one sits at its
    /// container's origin.
    /// </summary>
    public class UIPoolStrategy : TSingleton<UIPoolStrategy>
    {
        public void OnAllocate(GameObject go)
        {
            Transform t = go.transform;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
        }

        public void OnRecycle(GameObject go, Transform container)
        {
            Transform t = go.transform;
            t.SetParent(container, false);
            t.localPosition = Vector3.zero;
            t.localScale = Vector3.one;
            t.localRotation = Quaternion.identity;
        }
    }
}
