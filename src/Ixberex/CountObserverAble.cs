/*
 * Exposes a read-only integer count that implementers report through currentCount.
 */
namespace Ixberex
{
    public interface CountObserverAble
    {
        int currentCount { get; }
    }
}
