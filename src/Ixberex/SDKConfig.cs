using System;

namespace Ixberex
{
    /// <summary>
    /// The settings shared by all SDK adapters.
    /// </summary>
    [Serializable]
    public class SDKConfig
    {
    }
}
