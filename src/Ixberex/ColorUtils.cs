using System.Globalization;
using UnityEngine;

namespace Ixberex
{
    public static class ColorUtils
    {
        /// <summary>
        /// "RRGGBB" or "RRGGBBAA", with or without a leading '#'; alpha 1 when left out. A string
        /// that is not such a colour gives white, with a warning.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            string digits = hex == null ? string.Empty : hex.Trim().TrimStart('#');
            if (digits.Length != 6 && digits.Length != 8)
            {
                Log.w("ColorUtils: not a hex colour: " + hex);
                return Color.white;
            }

            uint value;
            if (!uint.TryParse(digits, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                Log.w("ColorUtils: not a hex colour: " + hex);
                return Color.white;
            }

            if (digits.Length == 6)
            {
                value = (value << 8) | 0xFF;
            }

            float r = ((value >> 24) & 0xFF) / 255f;
            float g = ((value >> 16) & 0xFF) / 255f;
            float b = ((value >> 8) & 0xFF) / 255f;
            float a = (value & 0xFF) / 255f;
            return new Color(r, g, b, a);
        }
    }
}
