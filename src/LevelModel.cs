/*
 * Holds the current level's table row and layout. SetLevelID looks up the TDLevel row and, when
 * found, builds the LevelInfo, reading a layout file only for designed levels; the ball count
 * always comes from the table and the ball ID from the player's data.
 */
using Ixberex;

namespace SydaTia.Game
{
	public class LevelModel
	{
		protected TDLevel m_LevelData;

		protected LevelInfo m_LevelInfo;

		public LevelInfo levelInfo
		{
			get
			{
				return m_LevelInfo;
			}
		}

		public TDLevel levelData
		{
			get
			{
				return m_LevelData;
			}
		}

		public bool CheckGenerateBlockAble(int addTime)
		{
			// A negative randomBlockCount allows unlimited generation, zero allows none, and a
			// positive value allows addTime up to it; e.g. 5 allows addTime 5 but not 6.
			if (m_LevelData.randomBlockCount < 0)
			{
				return true;
			}
			if (m_LevelData.randomBlockCount == 0)
			{
				return false;
			}
			return m_LevelData.randomBlockCount >= addTime;
		}

		public void SetLevelID(int levelID)
		{
			m_LevelData = TDLevelTable.GetData(levelID);
			if (m_LevelData == null)
			{
				Log.e("Not Find Level Data:" + levelID);
			}
			else
			{
				m_LevelInfo = LoadLevelInfo();
			}
		}

		protected LevelInfo LoadLevelInfo()
		{
			// Non-designed levels start from an empty LevelInfo with no block layout.
			LevelInfo levelInfo = (!m_LevelData.designLevel) ? new LevelInfo() : LevelInfoHelper.LoadRuntimeLevelInfo(m_LevelData.id);
			if (levelInfo.ballInfo == null)
			{
				levelInfo.ballInfo = new BallInfo();
			}
			levelInfo.ballInfo.ballCount = m_LevelData.ballCount;
			levelInfo.ballInfo.ballID = DataClassHandler<PlayerInfo>.data.GetBallID();
			return levelInfo;
		}
	}
}
