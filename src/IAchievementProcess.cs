namespace SydaTia.Game
{
    /// <summary>
    /// An achievement type's tracking process (AbstractAchievementProcess).
    /// </summary>
    public interface IAchievementProcess
    {
    }
}
