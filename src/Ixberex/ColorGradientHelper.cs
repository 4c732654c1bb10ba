using UnityEngine;

namespace Ixberex
{
    public static class ColorGradientHelper
    {
        /// <summary>
        /// The colour at precent (clamped to 0..1) along the colours spread evenly from 0 to 1,
        /// linear between two neighbours. No colours give white.
        /// </summary>
        public static Color CalcualteColor(Color[] colors, float precent)
        {
            if (colors == null || colors.Length == 0)
            {
                return Color.white;
            }

            if (colors.Length == 1)
            {
                return colors[0];
            }

            if (precent <= 0f || float.IsNaN(precent))
            {
                return colors[0];
            }

            if (precent >= 1f)
            {
                return colors[colors.Length - 1];
            }

            float position = precent * (colors.Length - 1);
            int index = (int)position;
            float t = position - index;
            return Color.Lerp(colors[index], colors[index + 1], t);
        }
    }
}
