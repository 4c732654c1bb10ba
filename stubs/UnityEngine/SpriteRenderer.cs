// Stand-in for UnityEngine's SpriteRenderer (engine stand-in, not the real engine).
namespace UnityEngine
{
    /// <summary>
    /// Assigning a non-null sprite resets size to its bounds, 1 by 1 here.
    /// </summary>
    public class SpriteRenderer : Renderer
    {
        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private Vector2 m_Size = new Vector2(1f, 1f);

        public Sprite sprite
        {
            get { return m_Sprite; }
            set
            {
                m_Sprite = value;
                if (value != null)
                {
                    Vector3 spriteSize = value.bounds.size;
                    m_Size = new Vector2(spriteSize.x, spriteSize.y);
                }
            }
        }

        public Color color { get; set; } = Color.white;

        public Vector2 size
        {
            get { return m_Size; }
            set { m_Size = value; }
        }

        public SpriteTileMode tileMode { get; set; }
    }
}
