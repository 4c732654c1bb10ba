namespace Ixberex
{
    /// <summary>
    /// Framework events. They start at 100000 so they never meet the game's EventID values.
    /// </summary>
    public enum EngineEventID
    {
        // args[0]: bool hasFocus
        OnApplicationFocusChange = 100000,
        // args[0]: bool isPaused
        OnApplicationPauseChange,
        OnShare2Social,
        // args[0]: TDAchievement
        OnAchievementComplate,
        // args[0]: TDAchievement
        OnAchievementFinish,
    }
}
