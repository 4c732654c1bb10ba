using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// A user's handle on resources: queue names, load them, and release them all together.
    /// Loaders are pooled: Allocate takes one, Recycle2Cache releases its resources and returns it.
    /// </summary>
    public class ResLoader
    {
        private static readonly Stack<ResLoader> m_CachePool = new Stack<ResLoader>();

        private readonly List<Res> m_ResList = new List<Res>();
        private readonly List<ResLoadTask> m_WaitList = new List<ResLoadTask>();
        private string m_Name;
        private bool m_IsInCache;

        private ResLoader()
        {
        }

        public static ResLoader Allocate(string name = null)
        {
            ResLoader loader = m_CachePool.Count > 0 ? m_CachePool.Pop() : new ResLoader();
            loader.m_IsInCache = false;
            loader.m_Name = name;
            return loader;
        }

        public void Add2Load(string name)
        {
            Add2Load(name, null, true);
        }

        /// <summary>
        /// Queues a name; the listener gets (loaded, res) when it is loaded. lastOrder false puts it
        /// at the front of the queue.
        /// </summary>
        public void Add2Load(string name, Action<bool, IRes> listener, bool lastOrder = true)
        {
            AddTask(name, GuessAssetType(listener), listener, lastOrder);
        }

        /// <summary>
        /// Loads every queued name now.
        /// </summary>
        public void LoadSync()
        {
            while (m_WaitList.Count > 0)
            {
                List<ResLoadTask> tasks = new List<ResLoadTask>(m_WaitList);
                m_WaitList.Clear();
                for (int i = 0; i < tasks.Count; ++i)
                {
                    RunTask(tasks[i]);
                }
            }
        }

        /// <summary>
        /// Loads the queued names and this one now, and gives its asset (null if none).
        /// </summary>
        public Object LoadSync(string name)
        {
            return LoadSync(name, null);
        }

        internal Object LoadSync(string name, Type assetType)
        {
            LoadSync();
            Res res = Hold(name, assetType);
            return res == null ? null : res.asset;
        }

        /// <summary>
        /// Loads the queued names and calls their listeners. The files are local, so this finishes
        /// before it returns, listeners included.
        /// </summary>
        public void LoadAsync()
        {
            LoadSync();
        }

        /// <summary>
        /// Lets go of everything this loader holds and forgets what is still queued.
        /// </summary>
        public void ReleaseAllRes()
        {
            m_WaitList.Clear();
            List<Res> held = new List<Res>(m_ResList);
            m_ResList.Clear();
            for (int i = 0; i < held.Count; ++i)
            {
                held[i].SubRef();
            }
        }

        /// <summary>
        /// Releases everything and returns the loader to the pool; do not use it afterwards.
        /// </summary>
        public void Recycle2Cache()
        {
            ReleaseAllRes();
            if (m_IsInCache)
            {
                return;
            }
            m_IsInCache = true;
            m_Name = null;
            m_CachePool.Push(this);
        }

        private void AddTask(string name, Type assetType, Action<bool, IRes> listener, bool lastOrder)
        {
            ResLoadTask task = new ResLoadTask();
            task.name = name;
            task.assetType = assetType;
            task.listener = listener;
            if (lastOrder)
            {
                m_WaitList.Add(task);
            }
            else
            {
                m_WaitList.Insert(0, task);
            }
        }

        private void RunTask(ResLoadTask task)
        {
            if (string.IsNullOrEmpty(task.name))
            {
                Log.w("ResLoader " + m_Name + ": empty resource name");
                if (task.listener != null)
                {
                    task.listener(false, null);
                }
                return;
            }

            Res res = Hold(task.name, task.assetType);
            if (task.listener != null)
            {
                task.listener(res != null && res.asset != null, res);
            }
        }

        private Res Hold(string name, Type assetType)
        {
            Res res = TMonoSingleton<ResMgr>.S.GetRes(name, assetType);
            if (res == null || res.asset == null)
            {
                return res;
            }

            if (!m_ResList.Contains(res))
            {
                res.AddRef();
                m_ResList.Add(res);
            }
            return res;
        }

        /// <summary>
        /// Art has no file, so its type comes from what the listener's owner draws into: a RawImage
        /// needs a Texture, an Image or SpriteRenderer a Sprite. Null: the engine's default.
        /// </summary>
        private static Type GuessAssetType(Action<bool, IRes> listener)
        {
            if (listener == null)
            {
                return null;
            }

            Component owner = listener.Target as Component;
            if ((object)owner == null)
            {
                return null;
            }

            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = owner.GetType(); type != null && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                FieldInfo[] fields = type.GetFields(flags);
                for (int i = 0; i < fields.Length; ++i)
                {
                    Type fieldType = fields[i].FieldType;
                    if (typeof(RawImage).IsAssignableFrom(fieldType))
                    {
                        return typeof(Texture);
                    }
                    if (typeof(Image).IsAssignableFrom(fieldType) || typeof(SpriteRenderer).IsAssignableFrom(fieldType))
                    {
                        return typeof(Sprite);
                    }
                }
            }
            return null;
        }
    }
}
