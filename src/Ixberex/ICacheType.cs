namespace Ixberex
{
    /// <summary>
    /// Marks a component whose object is meant to live in a GameObjectPool.
    /// </summary>
    public interface ICacheType
    {
    }
}
