// Stand-in for UnityEngine's Texture2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // Keeps real pixels in memory (row by row from the bottom-left, as in Unity). A new texture is opaque white.
    // Coordinates outside the texture repeat or clamp according to wrapMode.
    public class Texture2D : Texture
    {
        private TextureFormat m_Format;
        private bool m_MipChain;
        private bool m_IsReadable = true;
        private Color[] m_Pixels;
        private int m_ApplyCount;

        public Texture2D(int width, int height)
            : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture2D size must not be negative: " + width + "x" + height);
            }

            base.width = width;
            base.height = height;
            m_Format = textureFormat;
            m_MipChain = mipChain;
        }

        public override int width
        {
            get { return base.width; }
            set { throw new NotSupportedException("Texture2D.width cannot be set; create a new texture instead."); }
        }

        public override int height
        {
            get { return base.height; }
            set { throw new NotSupportedException("Texture2D.height cannot be set; create a new texture instead."); }
        }

        public TextureFormat format
        {
            get { return m_Format; }
        }

        public int mipmapCount
        {
            get
            {
                if (!m_MipChain)
                {
                    return 1;
                }

                int count = 1;
                int size = Math.Max(width, height);
                while (size > 1)
                {
                    size /= 2;
                    count++;
                }

                return count;
            }
        }

        public bool isReadable
        {
            get { return m_IsReadable; }
        }

        // How many times Apply uploaded the pixels.
        internal int applyCount
        {
            get { return m_ApplyCount; }
        }

        public Color GetPixel(int x, int y)
        {
            CheckReadable();
            if (width == 0 || height == 0)
            {
                return Color.clear;
            }

            return Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            CheckReadable();
            if (width == 0 || height == 0)
            {
                return;
            }

            Pixels[Index(x, y)] = Quantize(color);
        }

        public Color[] GetPixels()
        {
            CheckReadable();
            return (Color[])Pixels.Clone();
        }

        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            CheckReadable();
            CheckBlock(x, y, blockWidth, blockHeight);
            Color[] block = new Color[blockWidth * blockHeight];
            Color[] pixels = Pixels;
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }

            return block;
        }

        public void SetPixels(Color[] colors)
        {
            SetPixels(0, 0, width, height, colors);
        }

        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            CheckReadable();
            CheckBlock(x, y, blockWidth, blockHeight);
            if (colors == null || colors.Length < blockWidth * blockHeight)
            {
                throw new ArgumentException("SetPixels needs " + (blockWidth * blockHeight) + " colors.");
            }

            Color[] pixels = Pixels;
            for (int row = 0; row < blockHeight; row++)
            {
                for (int column = 0; column < blockWidth; column++)
                {
                    pixels[(y + row) * width + x + column] = Quantize(colors[row * blockWidth + column]);
                }
            }
        }

        // Uploads the pixel changes (counted in applyCount); makeNoLongerReadable drops the CPU copy as Unity does.
        public void Apply(bool updateMipmaps = true, bool makeNoLongerReadable = false)
        {
            CheckReadable();
            m_ApplyCount++;
            if (makeNoLongerReadable)
            {
                m_IsReadable = false;
                m_Pixels = null;
            }
        }

        private Color[] Pixels
        {
            get
            {
                if (m_Pixels == null)
                {
                    m_Pixels = new Color[width * height];
                    Color blank = Quantize(Color.white);
                    for (int i = 0; i < m_Pixels.Length; i++)
                    {
                        m_Pixels[i] = blank;
                    }
                }

                return m_Pixels;
            }
        }

        private int Index(int x, int y)
        {
            return Wrap(y, height) * width + Wrap(x, width);
        }

        private int Wrap(int value, int size)
        {
            if (wrapMode == TextureWrapMode.Clamp)
            {
                return Math.Max(0, Math.Min(size - 1, value));
            }

            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        private void CheckReadable()
        {
            if (!m_IsReadable)
            {
                throw new InvalidOperationException("Texture '" + name + "' is not readable.");
            }
        }

        private void CheckBlock(int x, int y, int blockWidth, int blockHeight)
        {
            if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height)
            {
                throw new ArgumentException("Texture rectangle is out of bounds: " + x + "," + y + " " + blockWidth + "x" + blockHeight);
            }
        }

        // Stores the colour the way the texture format would hold it.
        private Color Quantize(Color color)
        {
            switch (m_Format)
            {
                case TextureFormat.RGBAFloat:
                    return color;
                case TextureFormat.RGBAHalf:
                    return new Color((float)(Half)color.r, (float)(Half)color.g, (float)(Half)color.b, (float)(Half)color.a);
                case TextureFormat.RGB24:
                    return new Color(To8Bit(color.r), To8Bit(color.g), To8Bit(color.b), 1f);
                case TextureFormat.Alpha8:
                    return new Color(1f, 1f, 1f, To8Bit(color.a));
                default:
                    return new Color(To8Bit(color.r), To8Bit(color.g), To8Bit(color.b), To8Bit(color.a));
            }
        }

        private static float To8Bit(float channel)
        {
            float clamped = Mathf.Clamp01(channel);
            return (float)Math.Round(clamped * 255f) / 255f;
        }
    }
}
