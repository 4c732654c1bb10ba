/*
 * Shows a short animated notice of another user's rank and name, then closes itself. OnPanelOpen
 * needs a UserInfoBase as its first argument and closes at once without one. With one, it fills
 * the labels and starts a sequence that slides the root from the start position to the end
 * position, waits for the fade time, and then closes the panel. The particle effects restart as
 * the slide begins.
 */
using DG.Tweening;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// 超越用户提示面板
    /// </summary>
    public class BeyondUserTipsPanel : AbstractPanel
    {
        [SerializeField]
        private Transform m_Root;
        [SerializeField]
        private Vector3 m_StartPosition;
        [SerializeField]
        private Vector3 m_EndPosition;
        [SerializeField]
        private float m_MoveAnimTime;
        [SerializeField]
        private float m_FadeAnimTime;

        [SerializeField]
        private Text m_RankLabel;
        [SerializeField]
        private Text m_UserNameLabel;

        [SerializeField]
        private ParticleSystem[] m_ParticleSystems;

        /// <summary>
        /// Holds the running sequence so a later showing can kill it; it is cleared when the
        /// sequence completes.
        /// </summary>
        [SerializeField]
        private Tween m_Tween;

        private UserInfoBase m_UserInfoBase;

        protected override void OnUIInit()
        {
        }

        protected override void OnOpen()
        {
            m_Root.transform.localPosition = m_StartPosition;
        }

        protected override void OnPanelOpen(params object[] args)
        {
            if (args == null || args.Length == 0)
            {
                CloseSelfPanel();
                return;
            }
            m_UserInfoBase = args[0] as UserInfoBase;
            if (m_UserInfoBase == null)
            {
                CloseSelfPanel();
                return;
            }

            UpdateUI();
            OnIconReady2Show();
        }

        private void OnIconReady2Show()
        {
            StartAnim();
        }

        private void UpdateUI()
        {
            m_RankLabel.text = m_UserInfoBase.rank.ToString();
            m_UserNameLabel.text = m_UserInfoBase.userName;
        }

        private void StartAnim()
        {
            // The old sequence is killed first so its completion callback cannot close the panel
            // during the new showing.
            if (m_Tween != null)
            {
                m_Tween.Kill();
                m_Tween = null;
            }

            // Reset so each showing slides the full distance from the start position.
            m_Root.transform.localPosition = m_StartPosition;
            // The panel stays visible for the move time plus the fade time; for example, 0.5 + 1.5
            // gives 2 seconds before it closes.
            m_Tween = DOTween.Sequence()
                .Append(m_Root.DOLocalMove(m_EndPosition, m_MoveAnimTime))
                .AppendInterval(m_FadeAnimTime)
                .OnComplete(OnAnimComplate);

            for (int i = 0; i < m_ParticleSystems.Length; ++ i)
            {
                // Clearing before Play drops any particles left over from an earlier showing.
                m_ParticleSystems[i].Clear();
                m_ParticleSystems[i].Play();
            }
        }

        private void OnAnimComplate()
        {
            m_Tween = null;
            CloseSelfPanel();
        }
    }

}
