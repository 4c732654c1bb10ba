namespace Ixberex
{
    /// <summary>
    /// One saved id/count pair (an item and how many are owned, or a level and its stars).
    /// Public fields so that LitJson saves them.
    /// </summary>
    public class ItemPair
    {
        public int id;
        public int count;

        public ItemPair()
        {
        }

        public ItemPair(int id, int count)
        {
            this.id = id;
            this.count = count;
        }
    }
}
