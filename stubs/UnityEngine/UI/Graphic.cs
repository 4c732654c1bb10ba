// Stand-in for UnityEngine.UI's Graphic (engine stand-in, not the real engine).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        // Nothing is laid out.
        public virtual void SetNativeSize()
        {
        }
    }
}
