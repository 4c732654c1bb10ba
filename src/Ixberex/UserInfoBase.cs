namespace Ixberex
{
    /// <summary>
    /// A player on a score board.
    /// </summary>
    public class UserInfoBase
    {
        public int rank { get; set; }

        public string userName { get; set; }

        public int gameSocre { get; set; }
    }
}
