/*
 * Holds the data for every block on the board. The list owns all entries, including ones above the
 * grid, and a [y, x] map gives lookups by cell, with row 0 at the bottom. The map is only an
 * index: MoveDown edits the list, and Sync must run afterwards before any map-based query. Those
 * queries include the bottom, danger, row, column and radius checks. CleanInvalidBlockInfo drops
 * entries whose count has reached zero from both the list and the map.
 */
using UnityEngine;
using System.Collections.Generic;

namespace SydaTia.Game
{
	public class BlockInfoHandler
	{
		public List<BlockInfo> blockInfoList { get { return m_BlockInfoList; } }

		/// <summary>
		/// Starts at 1, so an empty board or one with all counts at zero or below reports 1.
		/// </summary>
		public int maxBlockCount
		{
			get
			{
				int max = 1;
				for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
				{
					if (m_BlockInfoList[i].GetBlockCount() > max)
						max = m_BlockInfoList[i].GetBlockCount();
				}
				return max;
			}
		}

		private int m_BottomIndex;
		private Ixberex.Vector2Int m_Size;
		private BlockInfo[,] m_InfoMap;
		private List<BlockInfo> m_BlockInfoList;

		public BlockInfoHandler(Ixberex.Vector2Int size)
		{
			m_Size = size;
			m_BlockInfoList = new List<BlockInfo>(m_Size.x * m_Size.y);
			m_InfoMap = new BlockInfo[m_Size.y, m_Size.x];
		}

		/// <summary>
		/// 重置BlockInfoHandler，用来进入下一局
		/// </summary>
		public void Reset()
		{
			m_BlockInfoList.Clear();
			for (int y = m_InfoMap.GetLength(0) - 1; y >= 0; y--)
			{
				for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
				{
					m_InfoMap[y, x] = null;
				}
			}
		}

		/// <summary>
		/// 播放最下面 count 行数的方块爆炸动画
		/// </summary>
		/// <param name="count"></param>
		public void DestroyLastLine(int count)
		{
			// The list is walked backwards because Eliminate removes the current entry from this
			// same list during the loop. Rows 0 through count inclusive are affected.
			for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
			{
				if (m_BlockInfoList[i].GetBlockIndexY() <= count)
				{
					BlockInfo blockInfo = m_BlockInfoList[i];
					if (blockInfo.GetBindBlock() != null)
					{
						blockInfo.GetBindBlock().Eliminate(true, true);
					}
				}
			}
			CleanInvalidBlockInfo();
			Sync();
		}

		/// <summary>
		/// 到达危险状态
		/// </summary>
		/// <returns></returns>
		public bool CheckDanger()
		{
			// Row 1 is the row just above the bottom. Only BLOCK and BOOM there count as danger.
			for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
			{
				if (m_InfoMap[1, x] != null)
				{
					if (m_InfoMap[1, x].GetBlockType() == BlockType.BLOCK
						|| m_InfoMap[1, x].GetBlockType() == BlockType.BOOM)
					{
						return true;
					}
				}
			}
			return false;
		}

		public bool CheckEmpty()
		{
			for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
			{
				if (m_BlockInfoList[i].GetBlockCount() > 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 检测方块是否到达最底部，未阻挡的方块到底部后消除
		/// </summary>
		/// <returns></returns>
		public bool CheckReachBottom()
		{
			// The first BLOCK, BOOM or type-6 entry found in row 0 returns true immediately. Other
			// types met in row 0 before that are removed without score. Columns after the return
			// point are not visited.
			for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
			{
				if (m_InfoMap[0, x] != null)
				{
					if (m_InfoMap[0, x].GetBlockType() == BlockType.BLOCK || 
						m_InfoMap[0, x].GetBlockType() == BlockType.BOOM || 
						m_InfoMap[0, x].GetBlockType() == 6)
					{
						return true;
					}
					BlockReachBottom(m_InfoMap[0, x]);
				}
			}
			return false;
		}

		/// <summary>
		/// 移动到底部之后执行
		/// </summary>
		/// <param name="info"></param>
		private void BlockReachBottom(BlockInfo info)
		{
			info.GetBindBlock().Eliminate(false, true);
		}

		public void AddBlockInfo(BlockInfo info)
		{
			m_BlockInfoList.Add(info);
		}

		public void AddBlockInfo(List<BlockInfo> infos)
		{
			m_BlockInfoList.AddRange(infos);
		}

		/// <summary>
		/// 清除无效的方块信息，如以消除方块
		/// </summary>
		public void CleanInvalidBlockInfo()
		{
			for (int y = m_InfoMap.GetLength(0) - 1; y >= 0; y--)
			{
				for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
				{
					// Zero or below marks an eliminated entry. Blocks with this count are removed
					// from both the map and the list.
					if (m_InfoMap[y, x] != null && m_InfoMap[y, x].GetBlockCount() <= 0)
					{
						m_InfoMap[y, x] = null;
					}
				}
			}

			for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
			{
				if (m_BlockInfoList[i].GetBlockCount() <= 0)
				{
					m_BlockInfoList.RemoveAt(i);
				}
			}
		}

		public void Sync()
		{
			for (int y = m_InfoMap.GetLength(0) - 1; y >= 0; y--)
			{
				for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
				{
					m_InfoMap[y, x] = null;
				}
			}

			// Entries with y outside 0 to size.y - 1, such as new rows above the grid, are kept in
			// the list but left out of the map.
			int outboundIndexY = m_Size.y;
			m_BottomIndex = m_Size.y;
			// The loop runs backwards, so if two entries share a cell, the one earlier in the list
			// ends up in the map. m_BottomIndex stays at size.y when nothing is on the grid.
			for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
			{
				BlockInfo blockInfo = m_BlockInfoList[i];
				int x = blockInfo.GetBlockIndexX();
				int y = blockInfo.GetBlockIndexY();

				// 越界不处理
				if (y < 0 || y >= outboundIndexY)
					continue;

				if (y < m_BottomIndex)
					m_BottomIndex = y;
				m_InfoMap[y, x] = blockInfo;
			}
		}

		/// <summary>
		/// 往下移动一格
		/// </summary>
		public void MoveDown()
		{
			for (int i = m_BlockInfoList.Count - 1; i >= 0; i--)
			{
				if (m_BlockInfoList[i].GetBlockIndexY() < 0)
					continue;
				// BlockType.MoveDown decides per type whether an entry falls. Entries already
				// below row 0 are left alone.
				if (BlockType.MoveDown(m_BlockInfoList[i].GetBlockType()))
				{
					m_BlockInfoList[i].SubBlockIndexY();
				}
			}
		}

		/// <summary>
		/// 查找场上是否还有方块
		/// </summary>
		/// <returns></returns>
		public bool HasBlocks()
		{
			for (int i = 0; i < m_BlockInfoList.Count; i++)
			{
				BlockInfo info = m_BlockInfoList[i];
				if (info.GetBlockType() == BlockType.BLOCK || info.GetBlockType() == BlockType.BLOCK_TRIANGLE)
				{
					return true;
				}
			}
			return false;
		}

		public List<BlockInfo> GetBlockInfosByY(int y)
		{
			List<BlockInfo> infoList = new List<BlockInfo>();

			for (int x = m_InfoMap.GetLength(1) - 1; x >= 0; x--)
			{
				// Rows 13 and above return an empty list.
				if (y < 13 && m_InfoMap[y, x] != null)
				{
					infoList.Add(m_InfoMap[y, x]);
				}
			}
			return infoList;
		}

		public List<BlockInfo> GetBlockInfosByX(int x)
		{
			List<BlockInfo> infoList = new List<BlockInfo>();

			for (int y = m_InfoMap.GetLength(0) - 1; y >= 0; y--)
			{
				if (m_InfoMap[y, x] != null)
				{
					infoList.Add(m_InfoMap[y, x]);
				}
			}
			return infoList;
		}


		public List<BlockInfo> GetBlockInfosByRadius(int x, int y,int r)
		{
			List<BlockInfo> infoList = new List<BlockInfo>();

			for (int _x = x - r; _x <= x + r; _x++)
			{
				for (int _y = y - r; _y <= y + r; _y++)
				{
					if (_x >=0 && _x <= m_InfoMap.GetLength(1) - 1
						&&  _y >= 0 && _y <= m_InfoMap.GetLength(0) - 1
						&&  m_InfoMap[_y, _x] != null)
					{
						infoList.Add(m_InfoMap[_y, _x]);
					}
				}
			}
			return infoList;
		}
	}
}
