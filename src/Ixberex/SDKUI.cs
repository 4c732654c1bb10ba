namespace Ixberex
{
    /// <summary>
    /// Panels of the SDK side. Numbered from 200000 to stay apart from the game's UIID (0..) and
    /// EngineUI (100000..), since UIDataTable keys every panel by its id as an int.
    /// </summary>
    public enum SDKUI
    {
        AdTestPanel = 200000,
        NativeBannerTestPanel = 200001,
        AdDisplayer = 200002,
        FBTestPanel = 200003,
        FBLoginPanel = 200004,
        FBLogoutPanel = 200005,
        FBPlayerInfoPanel = 200006,
        FBRankPanel = 200007,
    }
}
