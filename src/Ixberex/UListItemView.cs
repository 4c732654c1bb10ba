namespace Ixberex
{
    /// <summary>
    /// A list cell component (see IUListView).
    /// </summary>
    public class UListItemView : IUListItemView
    {
    }
}
