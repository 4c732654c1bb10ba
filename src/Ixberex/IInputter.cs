namespace Ixberex
{
    /// <summary>
    /// Polls an input device; its owner calls LateUpdate once a frame.
    /// </summary>
    public interface IInputter
    {
        void LateUpdate();
    }
}
