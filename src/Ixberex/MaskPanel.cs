namespace Ixberex
{
    /// <summary>
    /// A plain mask under a popup (opened as its depend panel): it keeps the back key from the
    /// panels below it.
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
        public override BackKeyCodeResult OnBackKeyDown()
        {
            return BackKeyCodeResult.BLOCK;
        }
    }
}
