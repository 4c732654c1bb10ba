namespace Ixberex
{
    /// <summary>
    /// Events raised by SDK fronts. They start at 200000, above EngineEventID.
    /// </summary>
    public enum SDKEventID
    {
        OnFBLoginEvent = 200000,
        OnFBRefreshRankScoreEvent,
    }
}
