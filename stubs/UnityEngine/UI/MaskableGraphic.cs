// Stand-in for UnityEngine.UI's MaskableGraphic (engine stand-in, not the real engine).
namespace UnityEngine.UI
{
    public abstract class MaskableGraphic : Graphic
    {
        [SerializeField] private bool m_Maskable = true;

        public bool maskable
        {
            get { return m_Maskable; }
            set { m_Maskable = value; }
        }
    }
}
