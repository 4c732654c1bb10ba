namespace Ixberex
{
    /// <summary>
    /// An SDK adapter: set up from its configs, ranked by its priority score.
    /// </summary>
    public interface ISDKAdapter
    {
        int GetPriorityScore();

        bool InitWithConfig(SDKConfig config, SDKAdapterConfig adapterConfig);
    }
}
