/*
 * Singleton that picks block and background colors from a CustomColorConfig asset loaded once on
 * singleton init. Block colors are sampled from the gradient chosen by the level's ColorIndex at
 * the block's count divided by maxBlockCount, which BlocksView sets from the largest count on the
 * board.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
	public class ColorControl : TSingleton<ColorControl>
	{
		private CustomColorConfig m_Config;

		private float m_MaxBlockCount = 1f;

		public float maxBlockCount
		{
			get
			{
				return m_MaxBlockCount;
			}
			set
			{
				m_MaxBlockCount = value;
				// Zero or negative values fall back to 1, so GetBlockColor never divides by zero.
				if (m_MaxBlockCount <= 0f)
				{
					m_MaxBlockCount = 1f;
				}
			}
		}

		public void Init()
		{
			Log.i("Init ColorModule.");
		}

		public override void OnSingletonInit()
		{
			m_Config = LoadConfig();
		}

		public Color GetBlockColor(int index, int blockCount)
		{
			// e.g. a count of 5 with maxBlockCount 10 samples the gradient at 0.5.
			float precent = blockCount / m_MaxBlockCount;
			return ColorGradientHelper.CalcualteColor(m_Config.GetBlockColor(TMonoSingleton<LevelControl>.S.ColorIndex), precent);
		}

		public Color GetBoomColor()
		{
			return m_Config.GetBlockColor(TMonoSingleton<LevelControl>.S.ColorIndex)[0];
		}

		public Color GetBgColor(int index)
		{
			return m_Config.GetBgColor(index);
		}

		private CustomColorConfig LoadConfig()
		{
			ResLoader resLoader = ResLoader.Allocate("ColorModule");
			Object asset = resLoader.LoadSync("ColorConfig");
			if (asset == null)
			{
				Log.e("Not Find Color Config.");
				resLoader.Recycle2Cache();
				return null;
			}
			CustomColorConfig customColorConfig = asset as CustomColorConfig;
			// The loaded asset is instantiated into a separate copy, and the loader is recycled on
			// both the found and missing paths.
			CustomColorConfig result = Object.Instantiate(customColorConfig);
			resLoader.Recycle2Cache();
			return result;
		}
	}
}
