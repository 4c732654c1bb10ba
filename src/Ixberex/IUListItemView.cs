using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Base of the cell components that list views make from their cell template.
    /// </summary>
    public class IUListItemView : MonoBehaviour
    {
    }
}
