/*
 * Integer codes for block kinds, compared against BlockInfo.GetBlockType values; MoveDown returns
 * true for every type.
 */
namespace SydaTia.Game
{
    public class BlockType
    {
        public const int BLOCK = 1;
        public const int BLOCK_TRIANGLE = 2;
        public const int ADD_PROP = 3;
        public const int CLEAR_LINE_H = 4;
        public const int CLEAR_LINE_V = 5;
        public const int BOOM = 6;
        public const int REFLECT = 7;

        public static bool MoveDown(int type)
        {
            return true;
        }
    }
}
