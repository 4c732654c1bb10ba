/*
 * A listener for an event key, given any extra values as an array.
 */
namespace Ixberex
{
    public delegate void OnEvent(int key, params object[] param);
}
