namespace SydaTia.Game
{
    /// <summary>
    /// How the shop shows a purchase row: the PurchaseState column of the purchase table holds
    /// the number (0 NONE, 1 RECOMMAND).
    /// </summary>
    public enum PurchaseState
    {
        NONE = 0,
        RECOMMAND = 1,
    }
}
