/*
 * Provides the pooled view of one grid cell, driven by a BlockInfo that holds its count, type and
 * grid index. SetBlockInfo binds the data. SyncPosition then moves the view to the cell the data
 * names and lazily attaches a world-space counter label. Ball collisions or row, column and radius
 * damage lower the count, refresh the label and colour, and at zero call Eliminate. Eliminate
 * removes the info from the shared handler list, disables collisions, recycles the object and
 * optionally adds score. OnReset2Cache releases the label and tween so a pooled instance starts
 * clean.
 */
using DG.Tweening;
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class Block : PoolObjectComponent, ICacheType
    {
        /// <summary>
        /// Last grid cell this view was placed at. A value of (-1,-1) means not placed yet, so the
        /// next SyncPosition always moves it.
        /// </summary>
        [SerializeField]
        protected Ixberex.Vector2Int m_CurrentIndex = new Ixberex.Vector2Int(-1, -1);

        [SerializeField]
        protected Collider2D[] m_Collider;

        [SerializeField]
        protected Transform m_RendererRoot;

        [SerializeField]
        protected SpriteRenderer[] m_Renderer;

        [SerializeField]
        private Vector3 m_WorldOffset;

        protected BlockTextHandler m_TextHandler;

        protected BlockInfo m_BlockInfo;

        protected Tween m_MoveDownTween;

		/// <summary>
		/// Frames left in the hit flash that CheckHitEffect counts down. A negative value means no
		/// flash is running.
		/// </summary>
		private int m_EffectFrame;
		
		/// <summary>
		/// Must run before any other call, because most methods return early or dereference
		/// m_BlockInfo. It also undoes the state left by a previous pooled use: scale, index and
		/// disabled colliders.
		/// </summary>
		public void SetBlockInfo(BlockInfo info)
		{
			m_BlockInfo = info;
			// Records the starting count. BoomBlock later reads it back as its blast damage.
			m_BlockInfo.SetInitCount(info.GetBlockCount());
			m_EffectFrame = 0;
			m_CurrentIndex.Set(-1, -1);
			if (m_RendererRoot != null)
			{
				m_RendererRoot.localScale = Vector3.one;
			}

			for (int i = m_Collider.Length - 1; i >= 0; i--)
			{
				m_Collider[i].enabled = true;
			}
		}

		/// <summary>
		/// 降低生命
		/// </summary> 
		/// <param name="count"></param>
		public void ReduceCount(int count)
		{
			if (m_BlockInfo == null)
			{
				return;
			}
			// Only BLOCK, BOOM and type value 6 take direct damage. Any other type ignores row,
			// column and radius hits.
			if (m_BlockInfo.GetBlockType() == BlockType.BLOCK
				|| m_BlockInfo.GetBlockType() == BlockType.BOOM
				|| m_BlockInfo.GetBlockType() == 6)
			{
				int blockCount = m_BlockInfo.GetBlockCount();
				blockCount -= count;
				m_BlockInfo.SetBlockCount(blockCount);
				SyncCountLabel();
				if (blockCount <= 0)
				{
					Eliminate(true, true);
				}
			}
		}

		public virtual void WeakCount(float precent)
		{
			if (m_BlockInfo == null)
			{
				return;
			}

			// The percentage is truncated and then one more point is removed. Example: count 10
			// with precent 0.3 gives 10 - 3 = 7, then 6.
			int blockCount = m_BlockInfo.GetBlockCount();
			blockCount -= (int)(blockCount * precent);
			--blockCount;
			m_BlockInfo.SetBlockCount(blockCount);
			SyncCountLabel();
			if (blockCount <= 0)
			{
				Eliminate(true, true);
			}
		}

		/// <summary>
		/// Any running move tween is killed first, so two quick syncs never fight over the
		/// transform.
		/// </summary>
		public void SyncPosition(GridCoordinateSystem grid, bool anim)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

			if (m_TextHandler == null)
			{
				BindTextHandler();
			}

			if (m_MoveDownTween != null)
            {
                m_MoveDownTween.Kill();
                m_MoveDownTween = null;
            }

            // The view only moves when the stored index differs from the data. With anim set, it
            // tweens over blockDownAnimTime and then runs OnMoveDownFinish.
            if (m_CurrentIndex.y != m_BlockInfo.GetBlockIndexY() || m_CurrentIndex.x != m_BlockInfo.GetBlockIndexX())
            {
                m_CurrentIndex.Set(m_BlockInfo.GetBlockIndexX(), m_BlockInfo.GetBlockIndexY());

                if (anim)
                {
                    m_MoveDownTween = transform.DOLocalMove(grid.GetCellLocalPosition(m_CurrentIndex), TMonoSingleton<GameplayConfig>.S.blockDownAnimTime, false)
                        .OnComplete(OnMoveDownFinish);
                }
                else
                {
                    transform.localPosition = grid.GetCellLocalPosition(m_CurrentIndex);
                }
            }
        }
		/// <summary>
		/// The label is allocated at most once per binding. It is skipped entirely for subclasses
		/// whose CheckNeedBindText returns false.
		/// </summary>
		protected void BindTextHandler()
		{
			if (m_TextHandler != null)
			{
				return;
			}

			if (!CheckNeedBindText())
				return;

			m_TextHandler = WorldUIPanel.S.AllocateBlockText(transform);
			m_TextHandler.worldOffset = m_WorldOffset;
			SyncCountLabel();
		}
		protected void UnBindTextHandler()
		{
			if (m_TextHandler == null)
			{
				return;
			}
			WorldUIPanel.S.RecycleBlockText(m_TextHandler);
			m_TextHandler = null;
		}
		public void SyncCountLabel()
		{
			if (m_TextHandler == null || m_BlockInfo == null)
			{
				return;
			}
			m_TextHandler.UpdateCount(m_BlockInfo.GetBlockCount());

            AdjustColor();
        }

        /// <summary>
        /// Each renderer gets a colour chosen by its array index and the current count. A count of
        /// zero or below leaves the last colour in place.
        /// </summary>
        public void AdjustColor()
        {
            // 找到所有应该调整颜色的SpriteRenderer
            if (m_Renderer != null && m_Renderer.Length > 0)
            {
                for (int i = m_Renderer.Length - 1; i >= 0; --i)
                {
                    if (m_BlockInfo != null && m_BlockInfo.GetBlockCount() > 0)
                    {
                        m_Renderer[i].color = TSingleton<ColorControl>.S.GetBlockColor(i, m_BlockInfo.GetBlockCount());
                    }
                }
            }
        }

		/// <summary>
		/// Toggles the child renderers, any SpriteRenderer on the root, and the counter label
		/// together.
		/// </summary>
		public void SetVisable(bool isvisable)
		{
			if (m_Renderer != null && m_Renderer.Length > 0)
			{
				for (int i = m_Renderer.Length - 1; i >= 0; --i)
				{
					m_Renderer[i].enabled = isvisable;
				}
			}

			var sr = GetComponent<SpriteRenderer>();
			if(sr != null)
			{
				sr.enabled = isvisable;
			}
			//控制计数文本显示或隐藏
			if (isvisable)
				BindTextHandler();
			else
				UnBindTextHandler();
		}

		/// <summary>
		/// Removing the info from the handler list right away keeps later scans of that list from
		/// seeing a destroyed block. The colliders are disabled so the same ball contact cannot hit
		/// it twice.
		/// </summary>
		public virtual void Eliminate(bool addScore, bool showAnim = true)
		{
			TMonoSingleton<LevelControl>.S.blockControl.blockInfoHandler.blockInfoList.Remove(m_BlockInfo);

			for (int i = m_Collider.Length - 1; i >= 0; i--)
			{
				m_Collider[i].enabled = false;
			}

			if (showAnim)
			{
				ShowDisappearAnim();
			}
			else
			{
				UnBindTextHandler();
				Recycle2Cache();
			}

			if (addScore)
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("getscore");
				ShowFlowScore();
				TMonoSingleton<LevelControl>.S.AddScore(0);
			}
		}


		/// <summary>
		/// Must be called once per frame while a flash runs. Each step adds 0.04 × remaining frames
		/// to every colour channel. Example: with 3 frames, the channels get +0.08, then +0.04,
		/// then +0. At zero the scale and count colour are restored. One more call moves the
		/// counter below zero, and later calls return early.
		/// </summary>
		public void CheckHitEffect()
		{
			if (m_EffectFrame < 0 || m_RendererRoot == null)
			{
				return;
			}
			m_EffectFrame--;
			if (m_EffectFrame >= 0)
			{
				float _deltaColor = -0.04f * m_EffectFrame;
				for (int i = 0; i < m_Renderer.Length; i++)
				{
					m_Renderer[i].color = new Color(m_Renderer[i].color.r - _deltaColor, m_Renderer[i].color.g - _deltaColor,
						m_Renderer[i].color.b - _deltaColor, 1);
				}
			}
			if (m_EffectFrame == 0)
			{
				m_RendererRoot.localScale = Vector3.one;
				AdjustColor();
			}
		}

		/// <summary>
		/// Blocks whose data says they won't exist next round are removed silently once their
		/// move-down animation finishes.
		/// </summary>
		protected void OnMoveDownFinish()
		{
			m_MoveDownTween = null;
			if (!m_BlockInfo.IsNextRoundExist())
			{
				Eliminate(false, false);
			}
		}

		protected void OnCollisionEnter2D(Collision2D collision)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

            Ball ball = collision.gameObject.GetComponent<Ball>();

            if (ball == null)
            {
                return;
            }

            OnBallHit(ball);
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if (m_BlockInfo == null)
            {
                return;
            }

            Ball ball = collision.gameObject.GetComponent<Ball>();

            if (ball == null)
            {
                return;
            }

            OnBallHit(ball);
        }

        /// <summary>
        /// Each clear in the same round shows a larger popup: the nth clear shows n × BLOCK_SCORE.
        /// BlockControl resets the counter when the next rows load.
        /// </summary>
        protected void ShowFlowScore()
        {
            TMonoSingleton<LevelControl>.S.m_ClearBlockNum++;
            WorldUIPanel.S.AllocateScoreText(transform, TMonoSingleton<LevelControl>.S.m_ClearBlockNum * Define.BLOCK_SCORE);
        }

        protected void ShowDisappearAnim()
        {
            TMonoSingleton<EffectControl>.S.PlayBlockEffect(transform.position, TSingleton<ColorControl>.S.GetBoomColor()); 
            UnBindTextHandler();
            Recycle2Cache();
        }

        /// <summary>
        /// The label is refreshed before the zero check, so the final value is shown just before
        /// the block is recycled.
        /// </summary>
        protected virtual void OnBallHit(Ball ball)
        {
			int count = m_BlockInfo.SubBlockCount();
			SyncCountLabel();

			if (count == 0)
			{
				Eliminate(true, true);
			}
			//添加弹起动画，音效
			else
			{
				TMonoSingleton<AudioMgr>.S.PlaySoundShoot("knock");
				if (m_RendererRoot != null)
				{
					// The enlarged scale is only applied when no flash is running, but every hit
					// restarts the frame counter, so repeated hits lengthen the flash.
					if (m_EffectFrame <= 0)
					{
						m_RendererRoot.localScale = TMonoSingleton<GameplayConfig>.S.blockHitScale;
					}
					m_EffectFrame = TMonoSingleton<GameplayConfig>.S.blockHitStayFrame;
				}
			}
        }

		protected virtual bool CheckNeedBindText()
		{
			return true;
		}

        /// <summary>
        /// Called when the object goes back to the pool. Clearing the info makes the collision
        /// handlers and AddBallAddProp ignore this instance until SetBlockInfo runs again.
        /// </summary>
        public override void OnReset2Cache()
        {
            UnBindTextHandler();
            m_BlockInfo = null;
            if (m_MoveDownTween != null)
            {
                m_MoveDownTween.Kill();
            }
            m_MoveDownTween = null;
        }

        public void Recycle2Cache()
        {
            TMonoSingleton<GameObjectPoolMgr>.S.Recycle(gameObject);
        }
    }
}
