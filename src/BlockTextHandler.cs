/*
 * Holds the Text label for a block's floating number and writes integer counts into it.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class BlockTextHandler : WorldUIBindTransform {

        [SerializeField]
        private Text m_TextLabel = null;

        public void UpdateCount(int count) {
            m_TextLabel.text = count.ToString();
        }
    }
}
