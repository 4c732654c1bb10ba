/*
 * Applies the loaded sprite to a SpriteRenderer and switches to adaptive tiling. It restores the
 * size captured before the swap, so the renderer keeps its dimensions.
 */
using UnityEngine;

using Ixberex;

namespace SydaTia.Game
{
    public class NightModeSpriteRenderHandler : NightModeRenderHandler
    {
        [SerializeField]
        private SpriteRenderer m_Renderer;

        private Vector2 m_Size;

        protected override void UpdateRenderer(IRes res)
        {
            m_Size = m_Renderer.size;
            m_Renderer.sprite = res.asset as Sprite;
            m_Renderer.tileMode = SpriteTileMode.Adaptive;
            m_Renderer.size = m_Size;
        }
    }
}
