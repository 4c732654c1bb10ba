/*
 * Wraps one Text label that shows a ball's count or free text, placed by the WorldUIBindPos base
 * it extends.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game {
    /// <summary>
    /// 用于更新倍数的文本
    /// </summary>
    public class BallTextHandler : WorldUIBindPos {

        [SerializeField]
        private Text m_TextLabel = null;

        public Text text
        {
            get
            {
                return m_TextLabel;
            }
        }

        /// <summary>
        /// Writes the bare number; callers that want a prefix use UpdateText.
        /// </summary>
        public void UpdateCount(int count) {
            m_TextLabel.text = count.ToString();
        }

        public void UpdateText(string text) {
            m_TextLabel.text = text;
        }
    }
}
