using System;
using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// ResMgr's record of one loaded asset, counted by the loaders that hold it.
    /// </summary>
    internal class Res : IRes
    {
        private readonly string m_Name;
        private readonly Type m_AssetType;
        private readonly Object m_Asset;
        private readonly ResMgr m_Owner;
        private int m_RefCount;

        public Res(ResMgr owner, string name, Type assetType, Object asset)
        {
            m_Owner = owner;
            m_Name = name;
            m_AssetType = assetType;
            m_Asset = asset;
        }

        public string name
        {
            get
            {
                return m_Name;
            }
        }

        public Object asset
        {
            get
            {
                return m_Asset;
            }
        }

        public Type assetType
        {
            get
            {
                return m_AssetType;
            }
        }

        public void AddRef()
        {
            ++m_RefCount;
        }

        /// <summary>
        /// Drops one holder; the last one takes the record out of its manager's cache.
        /// </summary>
        public void SubRef()
        {
            if (m_RefCount > 0)
            {
                --m_RefCount;
            }

            if (m_RefCount == 0 && m_Owner != null)
            {
                m_Owner.RemoveRes(this);
            }
        }
    }
}
