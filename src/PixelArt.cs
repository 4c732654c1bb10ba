/*
 * Pixelates the texture of a source RawImage into a new texture, which it then shows on a target
 * RawImage. This runs on Awake, and again in the editor each time the debug flag is ticked. The
 * source is cut into square blocks m_FilterSize pixels wide. Each block is filled with the colour
 * of its bottom-left pixel, because Unity texture coordinates start at the bottom left.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class PixelArt : MonoBehaviour
    {
        [SerializeField] private RawImage m_SourceImage;
        [SerializeField] private RawImage m_TargetImage;

        [SerializeField] private bool m_DebugFlag;
        [SerializeField] private int m_FilterSize = 3;

        private void Awake()
        {
            GeneratePixelTexture();
        }

        private void GeneratePixelTexture()
        {
            Texture2D sourceTex = m_SourceImage.texture as Texture2D;
            // Only a Texture2D source can be read pixel by pixel, so any other texture type leaves
            // the target image unchanged.
            if (sourceTex == null)
            {
                return;
            }

            Texture2D targetTex = new Texture2D(sourceTex.width, sourceTex.height, TextureFormat.ARGB32, false);
            GeneratePixelTexture( sourceTex, targetTex, m_FilterSize );

           m_TargetImage.texture = targetTex;
        }

        protected void GeneratePixelTexture( Texture2D source, Texture2D target, int filterSize)
        {
            // Integer division drops the leftover edge pixels. For example, a 100-wide source with
            // size 3 gives 33 blocks covering columns 0 to 98, so column 99 of the target is never
            // written.
            var xCount = source.width / m_FilterSize;
            var yCount = source.height / m_FilterSize;

            for( int i = 0; i < xCount; i++)
            {
                for (int j = 0; j < yCount; j++)
                {
                    int xStart = i * filterSize;
                    int yStart = j * filterSize;

                    // 获取颜色并赋值给区域内所有点
                    var centerColor = GetCenterColor(source, xStart, yStart, filterSize);

                    for( int ii = 0; ii < filterSize; ii++ )
                    {
                        for (int jj = 0; jj < filterSize; jj++)
                        {
                            target.SetPixel(xStart + ii, yStart + jj, centerColor);
                        }
                    }
                }
            }

            // SetPixel only changes the CPU copy, so this uploads all blocks at once. False skips
            // mipmap rebuilding, which suits the mip-less texture made above.
            target.Apply(false);
        }

        protected Color GetCenterColor(Texture2D tex, int startX, int startY, int filterSize)
        {
            return tex.GetPixel(startX, startY); 
        }

        /// <summary>
        /// An alternative block colour that sums the RGB of in-bounds pixels but always divides by
        /// filterSize squared, so blocks clipped at an edge come out darker. For example, a size-2
        /// block with only two white pixels in bounds gives 0.5 grey. Alpha stays 1.
        /// </summary>
        protected Color GetCenterAvageColor(Texture2D tex, int startX, int startY, int filterSize )
        {
            Color average = new Color(0, 0, 0, 1);

            for (int i = 0; i < filterSize; i++)
            {
                for (int j = 0; j < filterSize; j++)
                {
                    var x = startX + i;
                    if (x >= tex.width)
                    {
                        continue;
                    }

                    var y = startY + j;
                    if (y >= tex.height)
                    {
                        continue;
                    }

                    var color = tex.GetPixel(x, y);

                    average.r += color.r;
                    average.g += color.g;
                    average.b += color.b;
                }
            }

            var count = filterSize * filterSize;
            average.r /= count;
            average.g /= count;
            average.b /= count;

            return average;
        }

        /// <summary>
        /// In the editor, ticking the debug flag regenerates the texture once and then clears the
        /// flag, so it acts like a button.
        /// </summary>
        protected void OnValidate()
        {
            if( m_DebugFlag )
            {
                m_DebugFlag = false;
                GeneratePixelTexture();
            }
        }
    }
}
