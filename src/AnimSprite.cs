/*
 * Cycles a UI Image through a serialized sprite array at a fixed interval, wrapping to the first
 * sprite after the last.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class AnimSprite : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] m_Sprites;

        public float m_ChangeRate = 0.5f;

        private float m_ChangeTimer;

        private int animIndex;

        private Image m_Image;

        private void Awake()
        {
            m_Image = GetComponent<Image>();
        }

        private void Update()
        {
            m_ChangeTimer += Time.deltaTime;
            if (m_ChangeTimer >= m_ChangeRate)
            {
                animIndex++;
                if (animIndex >= m_Sprites.Length)
                {
                    animIndex = 0;
                }
                m_Image.sprite = m_Sprites[animIndex];
                // Subtracting the rate instead of zeroing keeps leftover time, e.g. rate 0.5 with
                // a timer of 0.6 leaves 0.1; at most one sprite advances per Update.
                m_ChangeTimer -= m_ChangeRate;
            }
        }
    }
}
