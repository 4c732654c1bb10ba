namespace Ixberex
{
    /// <summary>
    /// A pooled component told about its pool state: cacheFlag is true while its object waits in
    /// the pool; OnCacheReset runs when the object goes back into the pool.
    /// </summary>
    public interface ICacheAble
    {
        bool cacheFlag { get; set; }

        void OnCacheReset();
    }
}
