using System.Collections.Generic;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Named GameObjectPools. Each pool keeps its copies under a container object (a child of
    /// this one, named after the pool). Recycle finds the pool a copy came from; an object from
    /// no pool is destroyed.
    /// </summary>
    public class GameObjectPoolMgr : TMonoSingleton<GameObjectPoolMgr>
    {
        private readonly Dictionary<string, GameObjectPool> m_PoolMap = new Dictionary<string, GameObjectPool>();
        private readonly Dictionary<string, Transform> m_ContainerMap = new Dictionary<string, Transform>();

        /// <summary>
        /// Creates the pool, with initCount copies cached. A pool of that name made from the same
        /// prefab is returned as it is; one made from another prefab is replaced (its cached
        /// copies are destroyed).
        /// </summary>
        public GameObjectPool CreatePool(string poolName, GameObject prefab, int maxCount, int initCount, UIPoolStrategy strategy = null)
        {
            GameObjectPool pool;
            if (m_PoolMap.TryGetValue(poolName, out pool))
            {
                if (ReferenceEquals(pool.prefab, prefab) && prefab != null)
                {
                    return pool;
                }

                Log.i("GameObjectPoolMgr: replace pool " + poolName);
                pool.RemoveAllObject(false, true);
                m_PoolMap.Remove(poolName);
            }

            Transform container;
            if (!m_ContainerMap.TryGetValue(poolName, out container) || container == null)
            {
                container = new GameObject(poolName).transform;
                container.SetParent(transform, false);
                m_ContainerMap[poolName] = container;
            }

            pool = new GameObjectPool(poolName, prefab, maxCount, initCount, container, strategy);
            m_PoolMap.Add(poolName, pool);
            return pool;
        }

        public void AddPool(string poolName, GameObject prefab, int maxCount, int initCount)
        {
            CreatePool(poolName, prefab, maxCount, initCount);
        }

        public GameObject Allocate(string poolName)
        {
            GameObjectPool pool;
            if (!m_PoolMap.TryGetValue(poolName, out pool))
            {
                Log.e("GameObjectPoolMgr: no pool named " + poolName);
                return null;
            }

            return pool.Allocate();
        }

        public void Recycle(GameObject go)
        {
            if (go == null)
            {
                return;
            }

            foreach (GameObjectPool pool in m_PoolMap.Values)
            {
                if (pool.Contains(go))
                {
                    pool.Recycle(go);
                    return;
                }
            }

            Log.w("GameObjectPoolMgr: " + go.name + " belongs to no pool, destroyed");
            Destroy(go);
        }
    }
}
