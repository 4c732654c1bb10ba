// Stand-in for UnityEngine's Texture2D (engine stand-in, not the real engine).
using System;

namespace UnityEngine
{
    // 8 bits a channel, white when new; coordinates outside repeat.
    public class Texture2D : Texture
    {
        private Color[] m_Pixels;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0)
            {
                throw new ArgumentException("Texture2D size must not be negative: " + width + "x" + height);
            }
            this.width = width;
            this.height = height;
        }

        public Color GetPixel(int x, int y)
        {
            if (width == 0 || height == 0)
            {
                return Color.clear;
            }
            return Pixels[Index(x, y)];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (width > 0 && height > 0)
            {
                Pixels[Index(x, y)] = new Color(To8Bit(color.r), To8Bit(color.g), To8Bit(color.b), To8Bit(color.a));
            }
        }

        /// <summary>
        /// Does nothing in this stub: SetPixel writes straight into the array that GetPixel reads.
        /// In Unity, Apply uploads changed pixels to the GPU.
        /// </summary>
        public void Apply(bool updateMipmaps = true)
        {
        }

        private Color[] Pixels
        {
            get
            {
                if (m_Pixels == null)
                {
                    m_Pixels = new Color[width * height];
                    Array.Fill(m_Pixels, Color.white);
                }
                return m_Pixels;
            }
        }

        private int Index(int x, int y)
        {
            return Repeat(y, height) * width + Repeat(x, width);
        }

        private static int Repeat(int value, int size)
        {
            int wrapped = value % size;
            return wrapped < 0 ? wrapped + size : wrapped;
        }

        private static float To8Bit(float channel)
        {
            return (float)Math.Round(Mathf.Clamp01(channel) * 255f) / 255f;
        }
    }
}
