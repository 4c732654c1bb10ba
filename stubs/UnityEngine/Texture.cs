// Stand-in for UnityEngine's Texture (engine stand-in, not the real engine).
namespace UnityEngine
{
    public class Texture : Object
    {
        [SerializeField] private int m_Width;
        [SerializeField] private int m_Height;

        protected Texture()
        {
        }

        public int width
        {
            get { return m_Width; }
            protected set { m_Width = value; }
        }

        public int height
        {
            get { return m_Height; }
            protected set { m_Height = value; }
        }
    }
}
