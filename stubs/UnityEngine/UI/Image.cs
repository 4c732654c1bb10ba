// Stand-in for UnityEngine.UI's Image (engine stand-in, not the real engine).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        // Canvas reference pixels per unit (Unity's default).
        private const float kReferencePixelsPerUnit = 100f;

        [SerializeField] private Sprite m_Sprite;
        [SerializeField] private float m_FillAmount = 1f;
        [SerializeField] private bool m_PreserveAspect;
        // The size in canvas units that SetNativeSize gave it (the stand-in has no RectTransform).
        private Vector2 m_Size;

        public Sprite sprite
        {
            get { return m_Sprite; }
            set { m_Sprite = value; }
        }

        // Share of the image shown when filled, kept in [0, 1].
        public float fillAmount
        {
            get { return m_FillAmount; }
            set { m_FillAmount = Mathf.Clamp01(value); }
        }

        public bool preserveAspect
        {
            get { return m_PreserveAspect; }
            set { m_PreserveAspect = value; }
        }

        // Canvas units per sprite pixel unit, as Unity computes it for an unscaled canvas.
        public float pixelsPerUnit
        {
            get { return m_Sprite != null ? m_Sprite.pixelsPerUnit / kReferencePixelsPerUnit : 1f; }
        }

        internal Vector2 size
        {
            get { return m_Size; }
        }

        // Makes the image the size of its sprite's pixels (does nothing without a sprite, as in Unity).
        public override void SetNativeSize()
        {
            if (m_Sprite == null)
            {
                return;
            }

            Rect rect = m_Sprite.rect;
            m_Size = new Vector2(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit);
        }
    }
}
