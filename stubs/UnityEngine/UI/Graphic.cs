// Stand-in for UnityEngine.UI's Graphic (engine stand-in, not the real engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    // Base of the UI drawables; nothing is drawn, the values are kept.
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        // Sizes the graphic to its content; a plain Graphic has no content size (as in Unity).
        public virtual void SetNativeSize()
        {
        }
    }
}
