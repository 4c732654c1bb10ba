/*
 * Runs the world-space overlay for the ball and the blocks: pooled block labels that follow a
 * block transform, pooled score popups shown at a fixed position, and one ball label. OnUIInit
 * publishes the instance through S and creates both pools, so allocation calls need the panel
 * initialised first. Day and night colours come from the database module when the panel opens and
 * on each OnDayModeUpdate event.
 */
using UnityEngine;
using UnityEngine.UI;
using Ixberex;

namespace SydaTia.Game
{

    /// <summary>
    /// 管理小球和Block上的浮动UI:包括积分和奖励
    /// </summary>
    public class WorldUIPanel : AbstractPanel
    {
        /// <summary>
        /// Set in OnUIInit; it is null until then, and a later panel instance replaces it.
        /// </summary>
        public static WorldUIPanel S;

        /// <summary>
        /// Block上的奖励BlockTextHandler（金币、数量）
        /// </summary>
        [SerializeField]
        private BlockTextHandler m_BlockTextPrefab = null;

        [SerializeField]
        private ScoreTextHandler m_ScoreTextPrefeb = null;

        /// <summary>
        /// 小球上的倍数text
        /// </summary>
        [SerializeField]
        private BallTextHandler m_BallText = null;

        /// <summary>
        /// 奖励和积分的父对象
        /// </summary>
        [SerializeField]
        private Transform m_BlockTextRoot = null;

        private Ixberex.GameObjectPool m_BlockTextPool;
        private Ixberex.GameObjectPool m_ScoreTextPool;

        protected override void OnUIInit()
        {
            S = this;

            m_BlockTextPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("BlockText", m_BlockTextPrefab.gameObject, 30, 5, TSingleton<UIPoolStrategy>.S);
            m_ScoreTextPool = TMonoSingleton<GameObjectPoolMgr>.S.CreatePool("BlockScoreText", m_ScoreTextPrefeb.gameObject, 30, 10, TSingleton<UIPoolStrategy>.S);
        }

        protected override void OnOpen()
        {
            RegisterEvent(EventID.OnDayModeUpdate, OnUINgithModeUpdate);
        }

        protected override void OnPanelOpen(params object[] args)
        {
            // Applies the current mode on every open, so the label is coloured without waiting for
            // the next event.
            OnUINgithModeUpdate(0);
        }

        protected override void OnClose()
        {
        }

        /// <summary>
        /// 创建block对应的浮动text文本
        /// </summary>
        public BlockTextHandler AllocateBlockText(Transform target)
        {
            BlockTextHandler text = m_BlockTextPool.Allocate().GetComponent<BlockTextHandler>();

            // Block text tracks the live transform, whereas score text copies one position at
            // allocation.
            text.followTransform = target;
            text.transform.SetParent(m_BlockTextRoot);

            return text;
        }

        public ScoreTextHandler AllocateScoreText(Transform target, int score)
        {
            ScoreTextHandler text = m_ScoreTextPool.Allocate().GetComponent<ScoreTextHandler>();

            text.transform.SetParent(m_BlockTextRoot);
            text.followPosition = target.transform.position;
            // Colour is fixed at allocation; a later day/night switch leaves live score popups
            // unchanged.
            if (GameMgr.S.databaseModule.isNightMode)
            {
                text.SetColor(Define.nightScoreColor);
            }
            else
            {
                text.SetColor(Define.dayScoreColor);
            }

            text.Show(score);

            return text;
        }

        public void RecycleBlockText(BlockTextHandler text)
        {
            // Block texts are only returned here, so callers must recycle them; score texts
            // recycle themselves after Show.
            m_BlockTextPool.Recycle(text.gameObject);
        }
        public void RecycleScoreText(ScoreTextHandler text)
        {
            m_ScoreTextPool.Recycle(text.gameObject);
        }

        public void UpdateBallTextLabelPosition(Vector3 target) {
            m_BallText.followPosition = target;
            // LateUpdate runs at once, before localPosition is read for the side test.
            m_BallText.LateUpdate();

            float posX = m_BallText.transform.localPosition.x;
            // Past local x 270 the label moves to the ball's left: x 300 gives offset (-0.3, 0.3,
            // 0).
            if (posX > 270)
            {
                m_BallText.worldOffset = new Vector3(-0.3f, 0.3f, 0);
            }
            else
            {
                m_BallText.worldOffset = new Vector3(0.3f, 0.3f, 0);
            }
        }

        public void Clear()
        {
            // Destroys, rather than recycles, the score popups under the shared root; block texts
            // are left in place.
            ScoreTextHandler[] scoreHandlers = m_BlockTextRoot.GetComponentsInChildren<ScoreTextHandler>();
            for (int i = 0; i < scoreHandlers.Length; i++)
            {
                Destroy(scoreHandlers[i].gameObject);
            }
        }

        public void UpdateBallTextLabel(int count) {
            // Zero or negative counts hide the label; 3 shows "+3".
            if (count > 0) {
                m_BallText.UpdateText(string.Format("+{0}", count));
                m_BallText.gameObject.SetActive(true);
            } else {
                m_BallText.gameObject.SetActive(false);
            }
        }

        public override BackKeyCodeResult OnBackKeyDown()
        {
            if (TMonoSingleton<LevelControl>.S.isLevelRunning)
            {
                TMonoSingleton<UIMgr>.S.OpenPanel(UIID.GiveUpLevelPanel);
            }

            // Back is consumed in every case, and GiveUpLevelPanel opens only while a level is
            // running.
            return BackKeyCodeResult.PROCESS_AND_BLOCK;
        }

        /// <summary>
        /// key and args are ignored; only the ball label is recoloured.
        /// </summary>
        protected void OnUINgithModeUpdate(int key, params object[] args)
        {
            if (GameMgr.S.databaseModule.isNightMode)
            {
                m_BallText.text.color = Define.nightColor;
            }
            else
            {
                m_BallText.text.color = Define.dayColor;
            }
        }
    }
}
