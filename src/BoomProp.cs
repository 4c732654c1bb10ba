/*
 * Declares BoomProp, an empty class with no members.
 */
namespace SydaTia.Game
{
    public class BoomProp
    {
    }
}
