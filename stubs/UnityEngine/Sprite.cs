// Stand-in for UnityEngine's Sprite (engine stand-in, not the real engine).
namespace UnityEngine
{
    // A rectangle of a texture drawn at pixelsPerUnit. A sprite made without a texture (an art placeholder) is
    // 100 x 100 pixels at 100 pixels per unit, i.e. 1 x 1 world unit, and gets a blank texture of that size on use.
    public class Sprite : Object
    {
        private const float kPlaceholderPixels = 100f;

        private Texture2D m_Texture;
        private Rect m_Rect;
        private Vector2 m_Pivot;
        private float m_PixelsPerUnit;

        public Sprite()
        {
            m_Rect = new Rect(0f, 0f, kPlaceholderPixels, kPlaceholderPixels);
            m_Pivot = new Vector2(kPlaceholderPixels * 0.5f, kPlaceholderPixels * 0.5f);
            m_PixelsPerUnit = 100f;
        }

        // pivot is relative to the rectangle (0.5, 0.5 = centre), as in Unity.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            Sprite sprite = new Sprite();
            sprite.m_Texture = texture;
            sprite.m_Rect = rect;
            sprite.m_Pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.m_PixelsPerUnit = pixelsPerUnit > 0f ? pixelsPerUnit : 100f;
            if (texture != null)
            {
                sprite.name = texture.name;
            }

            return sprite;
        }

        public Texture2D texture
        {
            get
            {
                if (ReferenceEquals(m_Texture, null))
                {
                    m_Texture = new Texture2D((int)m_Rect.width, (int)m_Rect.height);
                    m_Texture.name = name;
                }

                return m_Texture;
            }
        }

        public Rect rect
        {
            get { return m_Rect; }
        }

        public Rect textureRect
        {
            get { return m_Rect; }
        }

        // The pivot in pixels from the rectangle's bottom-left corner.
        public Vector2 pivot
        {
            get { return m_Pivot; }
        }

        public float pixelsPerUnit
        {
            get { return m_PixelsPerUnit; }
        }

        // The sprite's extent in world units around its pivot.
        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(m_Rect.width / m_PixelsPerUnit, m_Rect.height / m_PixelsPerUnit, 0.2f);
                Vector3 center = new Vector3((m_Rect.width * 0.5f - m_Pivot.x) / m_PixelsPerUnit,
                    (m_Rect.height * 0.5f - m_Pivot.y) / m_PixelsPerUnit, 0f);
                return new Bounds(center, size);
            }
        }
    }
}
