/*
 * Applies the loaded day or night asset to a UI Image as its sprite, or null if the asset is not a
 * Sprite.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class NightModeImageHandler : NightModeRenderHandler
    {
        [SerializeField]
        private Image m_Image;

        protected override void UpdateRenderer(Ixberex.IRes res)
        {
            m_Image.sprite = res.asset as Sprite;
        }
    }
}
