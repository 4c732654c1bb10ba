/*
 * ScriptableObject holding eight block color gradients selected by index 0 to 7, per-index
 * background colors and a default background.
 */
using UnityEngine;

namespace SydaTia.Game
{
	[System.Serializable]
	public class CustomColorConfig : ScriptableObject
	{
		[SerializeField]
		public Color[] blockColor;

		[SerializeField]
		public Color[] blockColor2;

		[SerializeField]
		public Color[] blockColor3;

		[SerializeField]
		public Color[] blockColor4;

		[SerializeField]
		public Color[] blockColor5;

		[SerializeField]
		public Color[] blockColor6;

		[SerializeField]
		public Color[] blockColor7;

		[SerializeField]
		public Color[] blockColor8;

		[SerializeField]
		public Color[] bgColor;

		[SerializeField]
		public Color normalBgColor;

		public Color[] GetBlockColor(int index)
		{
			// Any index outside 0 to 7 returns null.
			switch (index)
			{
			case 0:
				return blockColor;
			case 1:
				return blockColor2;
			case 2:
				return blockColor3;
			case 3:
				return blockColor4;
			case 4:
				return blockColor5;
			case 5:
				return blockColor6;
			case 6:
				return blockColor7;
			case 7:
				return blockColor8;
			default:
				return null;
			}
		}

		public Color GetBgColor(int index)
		{
			// Any negative index returns normalBgColor; others index bgColor directly.
			if (index < 0)
			{
				return normalBgColor;
			}
			return bgColor[index];
		}
	}
}
