/*
 * Floating score popup: Show writes the score, grows it to 1.4 scale and drifts it 120 units up,
 * then hands it back to WorldUIPanel's pool.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ScoreTextHandler : WorldUIBindPos
    {
        [SerializeField]
        private Text m_TextLabel = null;

        public void Show(int score)
        {
            m_TextLabel.text = score.ToString();

            transform.DOScale(1.4f, 0.4f);
            transform.DOBlendableLocalMoveBy(new Vector3(0, 120, 0), 0.4f).SetEase(Ease.Linear).
                SetDelay(0.1f).OnComplete(() => {
                // Recycling on completion means callers never return score texts themselves.
                WorldUIPanel.S.RecycleScoreText(this);
            });
        }

        public void SetColor(Color color)
        {
            m_TextLabel.color = color;
        }
    }
}
