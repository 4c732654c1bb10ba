namespace Ixberex
{
    /// <summary>
    /// An SDK adapter (AbstractSDKAdapter).
    /// </summary>
    public interface ISDKAdapter
    {
    }
}
