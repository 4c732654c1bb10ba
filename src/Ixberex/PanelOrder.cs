namespace Ixberex
{
    /// <summary>
    /// Sort group a panel is registered with (passed to UIDataTable.AddPanelData as an int).
    /// </summary>
    public enum PanelOrder
    {
        NONE = 0,
        COMMON = 1,
    }
}
