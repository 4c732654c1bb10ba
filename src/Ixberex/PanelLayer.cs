namespace Ixberex
{
    /// <summary>
    /// UIMgr's layers, bottom to top; each has its own root object under the UI root.
    /// </summary>
    internal enum PanelLayer
    {
        Bottom = 0,
        Normal = 1,
        Top = 2,
    }
}
