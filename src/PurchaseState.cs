namespace SydaTia.Game
{
    /// <summary>
    /// How the shop shows a purchase row: the PurchaseState column of the purchase table holds
    /// the number (1 RECOMMAND).
    /// </summary>
    public enum PurchaseState
    {
        RECOMMAND = 1,
    }
}
