/*
 * Applies the loaded day or night asset to a RawImage as its texture, or null if the asset is not
 * a Texture.
 */
using UnityEngine;
using UnityEngine.UI;

using Ixberex;

namespace SydaTia.Game
{
    public class NightModeRawImageHandler : NightModeRenderHandler
    {
        [SerializeField]
        private RawImage m_Image;

        protected override void UpdateRenderer(IRes res)
        {
            m_Image.texture = res.asset as Texture;
        }
    }
}
