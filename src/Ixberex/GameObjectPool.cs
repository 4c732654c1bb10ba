/*
 * Keeps copies of one prefab, each either cached or in use. The cache is a stack paired with a set
 * of the same objects, so Allocate reuses the last recycled copy while Recycle finds an already
 * cached copy in one lookup. Both sets compare by reference. An optional UIPoolStrategy gets each
 * copy once it is activated on allocation and once it is deactivated on recycling. Copies
 * destroyed outside the pool are dropped when they are popped, or before a new copy is made.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Copies of one prefab. Allocate reuses a cached copy (or instantiates one) and activates
    /// it; Recycle resets it (PoolObjectComponent.OnReset2Cache, ICacheAble.OnCacheReset),
    /// deactivates it and keeps it under the pool's container, or destroys it when maxCount copies
    /// are already cached.
    /// </summary>
    public class GameObjectPool
    {
        private readonly string m_PoolName;
        private readonly GameObject m_Prefab;
        private readonly int m_MaxCount;
        private readonly Transform m_Container;
        /// <summary>
        /// May be null; Recycle then reparents the copy under the container itself.
        /// </summary>
        private readonly UIPoolStrategy m_Strategy;

        private readonly Stack<GameObject> m_CacheStack = new Stack<GameObject>();
        /// <summary>
        /// Holds the same objects as m_CacheStack; each push, pop and clear updates both.
        /// </summary>
        private readonly HashSet<GameObject> m_CacheSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);
        /// <summary>
        /// Copies handed out and not yet recycled; RemoveAllObject with destroyActive destroys them
        /// from here.
        /// </summary>
        private readonly HashSet<GameObject> m_ActiveSet = new HashSet<GameObject>(ReferenceEqualityComparer.Instance);

        public GameObjectPool(string poolName, GameObject prefab, int maxCount, int initCount, Transform container, UIPoolStrategy strategy)
        {
            m_PoolName = poolName;
            m_Prefab = prefab;
            m_MaxCount = maxCount;
            m_Container = container;
            m_Strategy = strategy;

            // Without a prefab the pool starts empty, and Allocate then returns null.
            if (m_Prefab == null)
            {
                Log.e("GameObjectPool: no prefab for pool " + poolName);
                return;
            }

            // Never more than maxCount copies up front: initCount 10 with maxCount 4 makes 4, and
            // a zero or negative initCount makes none.
            int count = System.Math.Min(initCount, maxCount);
            for (int i = 0; i < count; ++i)
            {
                GameObject go = CreateObject();
                go.SetActive(false);
                m_CacheStack.Push(go);
                m_CacheSet.Add(go);
            }
        }

        public string poolName
        {
            get { return m_PoolName; }
        }

        internal GameObject prefab
        {
            get { return m_Prefab; }
        }

        public GameObject Allocate()
        {
            GameObject go = null;
            // Unity's == null is true for a destroyed copy, so copies destroyed while cached are
            // popped and skipped until a live one turns up.
            while (m_CacheStack.Count > 0 && go == null)
            {
                go = m_CacheStack.Pop();
                m_CacheSet.Remove(go);
            }

            if (go == null)
            {
                if (m_Prefab == null)
                {
                    Log.e("GameObjectPool: cannot allocate from pool " + m_PoolName + ", its prefab is missing");
                    return null;
                }

                // Copies destroyed elsewhere are forgotten before a new one is made.
                m_ActiveSet.RemoveWhere(IsDestroyed);
                go = CreateObject();
            }

            // Activated before cacheFlag is cleared and the strategy runs, so OnAllocate sees an
            // active object.
            go.SetActive(true);

            ICacheAble[] cacheAbles = go.GetComponents<ICacheAble>();
            for (int i = 0; i < cacheAbles.Length; ++i)
            {
                cacheAbles[i].cacheFlag = false;
            }

            if (m_Strategy != null)
            {
                m_Strategy.OnAllocate(go);
            }

            m_ActiveSet.Add(go);
            return go;
        }

        /// <summary>
        /// Recycling a copy that is already cached does nothing.
        /// </summary>
        public void Recycle(GameObject go)
        {
            // A destroyed copy compares equal to null and is ignored here.
            if (go == null || m_CacheSet.Contains(go))
            {
                return;
            }

            // Dropped from the in-use set before any reset handler runs, so a copy a handler
            // destroys is no longer tracked.
            m_ActiveSet.Remove(go);

            PoolObjectComponent[] poolComponents = go.GetComponents<PoolObjectComponent>();
            for (int i = 0; i < poolComponents.Length; ++i)
            {
                poolComponents[i].OnReset2Cache();
            }

            ICacheAble[] cacheAbles = go.GetComponents<ICacheAble>();
            for (int i = 0; i < cacheAbles.Length; ++i)
            {
                // cacheFlag is set before OnCacheReset, so the handler already sees the copy as
                // cached.
                cacheAbles[i].cacheFlag = true;
                cacheAbles[i].OnCacheReset();
            }

            // A reset handler may have destroyed it.
            if (go == null)
            {
                return;
            }

            // With maxCount 4 and 4 copies cached, a fifth recycled copy is destroyed; with no
            // container no copy is kept.
            if (m_CacheStack.Count >= m_MaxCount || m_Container == null)
            {
                Object.Destroy(go);
                return;
            }

            go.SetActive(false);
            if (m_Strategy != null)
            {
                m_Strategy.OnRecycle(go, m_Container);
            }
            else
            {
                // worldPositionStays false keeps the copy's local position, rotation and scale
                // under the container.
                go.transform.SetParent(m_Container, false);
            }

            m_CacheStack.Push(go);
            m_CacheSet.Add(go);
        }

        /// <summary>
        /// Destroys the copies in use (destroyActive) and/or the cached ones (destroyCache).
        /// Copies in use that are not destroyed stay in the pool and may still be recycled.
        /// </summary>
        public void RemoveAllObject(bool destroyActive, bool destroyCache)
        {
            if (destroyActive)
            {
                foreach (GameObject go in m_ActiveSet)
                {
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }
                }

                m_ActiveSet.Clear();
            }

            if (destroyCache)
            {
                while (m_CacheStack.Count > 0)
                {
                    GameObject go = m_CacheStack.Pop();
                    if (go != null)
                    {
                        Object.Destroy(go);
                    }
                }

                // Cleared after the stack is emptied so both stay in step; Object.Destroy takes
                // effect only after the current frame's update.
                m_CacheSet.Clear();
            }
        }

        internal bool Contains(GameObject go)
        {
            return m_ActiveSet.Contains(go) || m_CacheSet.Contains(go);
        }

        private GameObject CreateObject()
        {
            GameObject go = Object.Instantiate(m_Prefab, m_Container);
            // Named as the prefab, without the suffix Instantiate adds to clones.
            go.name = m_Prefab.name;
            return go;
        }

        private static bool IsDestroyed(GameObject go)
        {
            // Relies on Unity's overloaded ==, which is true for a destroyed object although the
            // reference itself is not null.
            return go == null;
        }
    }
}
