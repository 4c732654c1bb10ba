using System;

namespace Ixberex
{
    /// <summary>
    /// One name queued on a ResLoader, with the listener to call once it is loaded.
    /// </summary>
    internal class ResLoadTask
    {
        public string name;
        public Type assetType;
        public Action<bool, IRes> listener;
    }
}
