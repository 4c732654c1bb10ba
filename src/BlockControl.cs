/*
 * Drives the block board for one level. It owns the BlockInfoHandler that indexes all block data.
 * It loads the level's starting blocks, and each round generates a new random row above the grid.
 * It shifts everything down one row, waits for the add and move animations, and then reports to
 * the level either a bottom-reach or that preparation is finished. It also checks for level
 * completion and exposes row, column and radius damage helpers used by special blocks.
 */
using UnityEngine;
using Ixberex;

using System.Collections;
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class BlockControl : LevelComponment
	{
		public BlockInfoHandler blockInfoHandler { get { return m_Handler; } }

		//异步block操作等待
		private WaitForSeconds m_AddNewWaitSecond;
		private WaitForSeconds m_MoveDownWaitSecond;

		private BlockInfoHandler m_Handler;
		private BlockInfo[] m_TempInfoArray;

		private int m_BlockAddLine;
		private int m_RoundCount;

		/// <summary>
		/// The handler, the one-row scratch array and the cached waits all depend on the grid size
		/// and config. They are built once here and reused across levels.
		/// </summary>
		protected override void OnLevelComponmentInit()
		{
			levelControl.blockControl = this;
			m_Handler = new BlockInfoHandler(levelControl.gridSize);
			m_TempInfoArray = new BlockInfo[levelControl.gridSize.x];
			m_AddNewWaitSecond = new WaitForSeconds(TMonoSingleton<GameplayConfig>.S.blockAddAnimTime);
			m_MoveDownWaitSecond = new WaitForSeconds(TMonoSingleton<GameplayConfig>.S.blockDownAnimTime);
		}

		public override void OnLevelInit()
		{
			m_BlockAddLine = 0;
			// Round numbering starts at 1. It feeds both the generated block counts and the
			// every-fifth-round doubling.
			m_RoundCount = 1;
			LoadDefaultBlocks();
		}

		public override void OnLevelClean()
		{
			m_Handler.Reset();
			StopAllCoroutines();
		}

		public override void OnLevelRevive() 
		{		
		}

		#region 默认产生方块
		protected void LoadDefaultBlocks()
		{
			LevelInfo levelInfo = levelControl.levelInfo;
			if (levelInfo.blocksInfo != null)
			{
				m_Handler.AddBlockInfo(levelInfo.blocksInfo.blockInfoList);
				TSingleton<EventSystem>.S.Send<EventID>(EventID.OnGenerateNewBlock);
				CheckVisable();
			}
		}

		void CheckVisable()
		{
			for (int i = 0; i < m_Handler.blockInfoList.Count; i++)
			{
				var info = m_Handler.blockInfoList[i];
				// Only rows below 14 are shown. Higher rows stay hidden, and their counter labels
				// stay unallocated.
				info.GetBindBlock().SetVisable(info.GetBlockIndexY() < 14 ? true : false);
			}
		}
        #endregion

        #region 产生下一批方块
        /// <summary>
        /// StartCoroutine runs LoadNextBlocks up to its first yield before returning. So
        /// CheckHasBlock and CheckVisable see the new row, or the moved board if no row was
        /// generated, but not the later steps.
        /// </summary>
        public void PrepareNextLineBlocks()
		{
			CleanInvalidBlockInfo();

			StartCoroutine(LoadNextBlocks());
            CheckHasBlock();
			CheckVisable();
		}

		void CheckHasBlock()
		{
			// No blocks left completes the level only when no more rows will come; endless rows never stop.
			if (levelControl.isLevelRunning && !levelControl.blockControl.blockInfoHandler.HasBlocks()
				&& !levelControl.levelModel.CheckGenerateBlockAble(m_BlockAddLine))
			{
                AdDisplayer.Builder().SetPlacementID(AdDefine.AD_PLACEMENT_MAIN_INTER).SetOnAdShowResultCallback(OnShowAdInner).Show(AdDefine.AD_TAG_LEVELCOMPLETEPANEL);
			}
		}
        /// <summary>
        /// The level is resumed and the completion panel opened whatever the ad reports.
        /// </summary>
        private void OnShowAdInner(bool isShowSuccess, bool isRewardSuccess, string rewardID)
		{
            levelControl.ResumeLevel();
			TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LevelCompletePanel);
		}

		protected void CleanInvalidBlockInfo()
		{
			m_Handler.CleanInvalidBlockInfo();
		}

		protected IEnumerator LoadNextBlocks()
		{
			// Resets the per-round clear counter, so score popups start again from one multiple.
			TMonoSingleton<LevelControl>.S.m_ClearBlockNum = 0;

			if (levelControl.levelModel.CheckGenerateBlockAble(m_BlockAddLine))
			{
				RandomGenerateNextBlocks();
				TSingleton<EventSystem>.S.Send<EventID>(EventID.OnGenerateNewBlock);
				yield return m_AddNewWaitSecond;
			}
			m_BlockAddLine++;
			// In designed levels, the first call does not move the board, so the authored layout
			// keeps its rows. Every later call moves it down one row.
			if (levelControl.levelData.designLevel)
			{
				if (m_BlockAddLine > 1)
				{
					m_Handler.MoveDown();
				}
			}
			else
			{
				m_Handler.MoveDown();
			}

			// The map must be rebuilt after MoveDown and before CheckReachBottom, which reads row
			// 0 of the map.
			m_Handler.Sync();
			TSingleton<EventSystem>.S.Send<EventID>(EventID.OnBlockMoveDown);
			yield return m_MoveDownWaitSecond;
			if (m_Handler.CheckReachBottom())
			{
				levelControl.OnReachBottom();
			}
			else
			{
				levelControl.OnPrepareFinish();
			}
		}
		#endregion

		#region Random Generate
		protected void RandomGenerateNextBlocks()
		{
			TMonoSingleton<LevelControl>.S.AddScore(1);
			Ixberex.Vector2Int gridSize = levelControl.gridSize;
			for (int i = m_TempInfoArray.Length - 1; i >= 0; i--)
			{
				m_TempInfoArray[i] = null;
			}

			// Slot 0 always holds the add-ball prop. Generated blocks fill from the last slot
			// backwards. Because genCount is capped at width - 2, slot 0 is never overwritten.
			m_TempInfoArray[0] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(BlockType.ADD_PROP), BlockType.ADD_PROP, 1, -1);

			//先暴力算法吧
			int round = m_RoundCount;

			// Example: round 1 on a 7-wide grid gives max = min(1 + 3, 5) = 4 and min = min(4 - 2,
			// 1 + 1) = 2.
			int max = round % 10 + 3;
			max = Mathf.Min(max, gridSize.x - 2);
			int min = round % 10 + 1;
			min = Mathf.Min(max - 2, min);

			int genCount = RandomHelper.Range(min, max);
			int specialCount = RandomHelper.Range(0, 3);

			// Special blocks are capped at the total, so all of a row can be bombs but never more.
			if (specialCount >= genCount)
				specialCount = genCount;
			bool spicialLevel = false;
			int tempBlockIndex = m_TempInfoArray.Length - 1;
			for (; genCount > 0; genCount--)
			{
				int blockCount = round;

				// The final specialCount iterations become BOOM blocks. Earlier ones are regular
				// or line blocks.
				if (genCount > specialCount)
				{
					// On every fifth round, only the first regular block gets double the round's
					// count.
					if ( (!spicialLevel) && ((m_RoundCount % 5) == 0))
					{
						spicialLevel = true;
						blockCount *= 2;
					}
					// Roughly 5% of these become horizontal line clears and 5% vertical line
					// clears, each with a random lifetime. The rest are plain blocks with no
					// lifetime.
					int rand = RandomHelper.Range(0, 100);

					int lifeTime = RandomHelper.Range(2, 5);

					if (rand < 5)
					{
						m_TempInfoArray[tempBlockIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(BlockType.CLEAR_LINE_H), BlockType.CLEAR_LINE_H, blockCount, lifeTime);
					}
					else if (rand < 10)
					{
						m_TempInfoArray[tempBlockIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(BlockType.CLEAR_LINE_V), BlockType.CLEAR_LINE_V, blockCount, lifeTime);
					}
					else
						m_TempInfoArray[tempBlockIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(BlockType.BLOCK), BlockType.BLOCK, blockCount, -1);
				}
				else
				{
					m_TempInfoArray[tempBlockIndex] = new BlockInfo(TDBlockTable.GetRandomBlockIDAsType(BlockType.BOOM), BlockType.BOOM, blockCount, -1);

				}
				tempBlockIndex--;
			}

			// Each slot is swapped with a random slot, scattering the prop and the generated
			// blocks across the row. Empty slots are shuffled too.
			for (int i = 0; i < gridSize.x; i++)
			{
				int index = RandomHelper.Range(0, gridSize.x);
				if (i == index)
					continue;

				BlockInfo temp;
				temp = m_TempInfoArray[index];
				m_TempInfoArray[index] = m_TempInfoArray[i];
				m_TempInfoArray[i] = temp;
			}

			for (int i = 0; i < gridSize.x; i++)
			{

				if (m_TempInfoArray[i] == null)
					continue;

				BlockInfo info = m_TempInfoArray[i];
				info.SetBlockIndexX(i);
				// New entries start at y = gridSize.y, one row above the map. Sync ignores them
				// until MoveDown brings them to gridSize.y - 1.
				info.SetBlockIndexY(gridSize.y);
				m_Handler.AddBlockInfo(info);
			}

			m_RoundCount++;
		}
		#endregion
		#region 专门的接口 做些小东西
		/// <summary>
		/// Every bound block in the row loses one point. ReduceCount ignores types it does not
		/// handle.
		/// </summary>
		public void ReduceTotalRow(int y)
		{
			List<BlockInfo> infoList = m_Handler.GetBlockInfosByY(y);
			for (int i = 0; i < infoList.Count; i++)
			{
				if (infoList[i].GetBindBlock() != null)
				{				
					infoList[i].GetBindBlock().ReduceCount(1);					
				}
			}
		}

		public void ReduceTotalColumn(int x)
		{
			List<BlockInfo> infoList = m_Handler.GetBlockInfosByX(x);
			for (int i = 0; i < infoList.Count; i++)
			{
				if (infoList[i].GetBindBlock() != null)
				{
					infoList[i].GetBindBlock().ReduceCount(1);
				}
			}
		}

		/// <summary>
		/// The area is a square of side 2r + 1 centred on (x, y), clipped to the grid. Each block
		/// in it loses count points.
		/// </summary>
		public void ReduceBlocksByRadius(int x, int y,int r,int count = 10)
		{
			List<BlockInfo> infoList = m_Handler.GetBlockInfosByRadius(x,y,r);
			for (int i = 0; i < infoList.Count; i++)
			{
				infoList[i].GetBindBlock().ReduceCount(count);
			}
		}
		#endregion
	}
}
