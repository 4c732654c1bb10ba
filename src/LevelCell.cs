/*
 * List item that shows one level's button as locked or unlocked by comparing its level number with
 * the database's maxLevel. Unlocked cells show the number and up to three earned stars. SetData
 * stores the level and calls UpdateUI, which picks SetLocked or SetUnlock. SetUnlock caches the
 * clamped star count that SetHighLight reads and highlights the cell whose level equals maxLevel.
 * Background sprites come from the serialized root panel's FindSprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{
    public class LevelCell : UListItemView
    {
        [SerializeField]
        private Image m_UnlockBg;

        [SerializeField]
        private Image m_LockBg;

        [SerializeField]
        private Text m_LevelLabel;

        [SerializeField]
        private Image[] m_LevelStars;

        private int m_ShowLevel;

        private bool m_IsLocked;

        /// <summary>
        /// The level's star count, capped at 3. It is written only in SetUnlock, and SetHighLight
        /// reads it, so a locked cell keeps the count from its last unlock.
        /// </summary>
        private int m_Star;

        [SerializeField]
        private HomePanel m_RootPanel;

        /// <summary>
        /// The setter only stores the flag and changes no visuals; UpdateUI recomputes the flag
        /// from maxLevel.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                return m_IsLocked;
            }
            set
            {
                m_IsLocked = value;
            }
        }

        /// <summary>
        /// Setting this does not refresh the cell; SetData stores the level and redraws it.
        /// </summary>
        public int ShowLevel
        {
            get
            {
                return m_ShowLevel;
            }
            set
            {
                m_ShowLevel = value;
            }
        }


        public void SetData(int level)
        {
            m_ShowLevel = level;
            UpdateUI();
        }

        public void UpdateUI()
        {
            // With maxLevel at 5, levels up to 5 unlock, level 5 is highlighted, and level 6 and
            // above stay locked.
            if (m_ShowLevel <= GameMgr.S.databaseModule.maxLevel.value)
            {
                SetUnlock();
            }
            else
            {
                SetLocked();
            }
        }

        private void SetLocked()
        {
            m_IsLocked = true; 

            m_LockBg.gameObject.SetActive(true);
            m_UnlockBg.gameObject.SetActive(false);

            // Also resets the hidden unlocked background's sprite, scale and animation, so a
            // reused cell stops pulsing.
            SetHighLight(false);
        }

        private void SetUnlock()
        {
            m_Star = PlayerInfoMgr.GetLevetStarCount(m_ShowLevel);
            m_IsLocked = false;

            m_LockBg.gameObject.SetActive(false);
            m_UnlockBg.gameObject.SetActive(true);

            m_LevelLabel.text = m_ShowLevel.ToString();

            // A saved count of 5 shows as 3. The loops in SetHighLight index m_LevelStars 0 to 2,
            // so the array needs at least three entries.
            m_Star = Mathf.Min(3, m_Star);

            if (m_ShowLevel == GameMgr.S.databaseModule.maxLevel.value)
            {
                SetHighLight(true);
            }
            else
            {
                SetHighLight(false);
            }

        }
        
        public void SetHighLight(bool isHigh)
        {
            if (isHigh)
            {
                m_LevelLabel.color = Color.white;
                // With m_Star at 2, stars 0 and 1 get the lit color and star 2 gets the dim one.
                for (int i = 0; i < 3; i++)
                {
                    if (i < m_Star)
                    {
                        m_LevelStars[i].color = ColorUtils.HexToColor("FFFFFF");
                    }
                    else
                    {
                        m_LevelStars[i].color = ColorUtils.HexToColor("A74800");
                    }
                }

                m_UnlockBg.sprite = m_RootPanel.FindSprite("ui_map_bg", false);

                // This pulse keeps running until the else branch kills it.
                Anim.PlayButtonEffect(m_UnlockBg.transform, 0.5f,-1);

            }
            else
            {
                m_LevelLabel.color = ColorUtils.HexToColor("EAA844FF");
                for (int i = 0; i < 3; i++)
                {
                    if (i < m_Star)
                    {
                        m_LevelStars[i].color = ColorUtils.HexToColor("FFC306");
                    }
                    else
                    {
                        m_LevelStars[i].color = ColorUtils.HexToColor("C66D0E");
                    }
                }
                m_UnlockBg.sprite = m_RootPanel.FindSprite("bg_map", false);
                // The scale is reset because the killed pulse can leave the background mid-scale.
                m_UnlockBg.transform.localScale = Vector3.one ;
                Anim.Kill(m_UnlockBg.transform);
            }

        }

    }
}
