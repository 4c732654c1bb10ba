using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// A loaded resource: the asset (null when nothing could be loaded).
    /// </summary>
    public interface IRes
    {
        Object asset { get; }
    }
}
