using Object = UnityEngine.Object;

namespace Ixberex
{
    /// <summary>
    /// A loaded resource: its name as asked for and the asset (null when nothing could be loaded).
    /// </summary>
    public interface IRes
    {
        string name { get; }

        Object asset { get; }
    }
}
