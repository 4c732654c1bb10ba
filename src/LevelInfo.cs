/*
 * Data types for a level: ball settings, per-block records and the block list stored for designed
 * levels. BlockInfo pairs the fields a to e with typed accessors, caches a block type looked up
 * from TDBlockTable, counts the rounds a block has existed and keeps a link to the Block object
 * bound to it. LevelInfo groups these and is what LevelInfoHelper deserializes.
 */
using System.Collections.Generic;
namespace SydaTia.Game
{
	public class BallInfo
	{
		public int ballID;

		public int ballCount;
	}

	public class BlockInfo
	{
		public int a;

		public int b;

		public int c;

		public int d;

		public int m_ExistTime;

		private Block m_BindBlock;

		/// <summary>
		/// -1 means unresolved; GetBlockType then reads it from TDBlockTable and stores 0 when the
		/// ID is unknown.
		/// </summary>
		private int m_BlockType = -1;

		private int initCount;

		public int e = -1;

		public BlockInfo()
		{
		}

		/// <summary>
		/// The count also becomes the initial count, and a lifeTime of -1 means the block never
		/// expires by rounds.
		/// </summary>
		public BlockInfo(int id, int type, int count, int lifeTime = -1)
		{
			a = id;
			b = count;
			m_BlockType = type;
			initCount = b;
			m_ExistTime = 0;
			e = lifeTime;
		}

		public Block GetBindBlock()
		{
			return m_BindBlock;
		}

		public void SetBindBlock(Block block)
		{
			m_BindBlock = block;
		}

		public int GetBlockType()
		{
			if (m_BlockType < 0)
			{
				TDBlock data = TDBlockTable.GetData(a);
				if (data == null)
				{
					m_BlockType = 0;
				}
				else
				{
					m_BlockType = data.blockType;
				}
			}
			return m_BlockType;
		}

		public void SetLifeTime(int lifeTime)
		{
			e = lifeTime;
		}

		public int GetInitCount()
		{
			return initCount;
		}

		public void SetInitCount(int count)
		{
			initCount = count;
		}

		public int GetLifeTime()
		{
			return e;
		}

		/// <summary>
		/// Each call advances the round counter, so call it once per round; with e set to 3 it
		/// returns true twice and false on the third call.
		/// </summary>
		public bool IsNextRoundExist()
		{
			if (e != -1)
			{
				m_ExistTime++;
				if (m_ExistTime >= e)
				{
					return false;
				}
			}
			return true;
		}

		public int GetBlockID()
		{
			return a;
		}

		public void SetBlockID(int blockID)
		{
			a = blockID;
			// Changing the ID clears the cached type so the next GetBlockType looks it up again.
			m_BlockType = -1;
		}

		public int GetBlockCount()
		{
			return b;
		}

		public int GetBlockIndexX()
		{
			return c;
		}

		public int GetBlockIndexY()
		{
			return d;
		}

		public void SetBlockType(int type)
		{
			m_BlockType = type;
		}

		public void SetBlockCount(int count)
		{
			b = count;
		}

		public int SubBlockCount()
		{
			b--;
			return b;
		}

		public void SetBlockIndexX(int x)
		{
			c = x;
		}

		public void SetBlockIndexY(int y)
		{
			d = y;
		}

		public void SubBlockIndexY()
		{
			d--;
		}

		public int GetKey()
		{
			// Row-major key with 30 columns per row, e.g. x 4 and y 2 give 64; keys stay unique
			// only while x is below 30.
			return d * 30 + c;
		}

		public static int GetKey(int x, int y)
		{
			return y * 30 + x;
		}
	}

	/// <summary>
	/// 关卡设计专用的存储blockinfo的数据结构
	/// </summary>
	public class DesignBlockInfoHandler
	{
		public int height;
		public int width;
		public List<BlockInfo> blockInfoList;
		public DesignBlockInfoHandler()
		{
		}

		public DesignBlockInfoHandler(int totalCount)
		{
			blockInfoList = new List<BlockInfo>(totalCount);
		}

		public void AddBlockInfo(BlockInfo info)
		{
			blockInfoList.Add(info);
		}
	}

	public class LevelInfo
	{
		public int levelID;

		public BallInfo ballInfo;

		public DesignBlockInfoHandler blocksInfo;

	}
}
