/*
 * Extension methods that derive new colours from an existing one. Blend mixes two colours' red,
 * green and blue linearly, and its two-argument form forwards to the three-argument one. Darken
 * and Lighten move every channel toward black or white by a percentage and keep the source alpha.
 */
using System;
using System.Drawing;

namespace Garrato.Windows.Forms.Extensions
{
    public static class ColorExtensions
    {
        public static Color Blend(this Color color, Color blendColor, double blend)
        {
            // blend is a weight on a 0 to 255 scale: 0 returns this colour's channels and 255
            // returns blendColor's. Values outside that range can push a channel past 0 to 255,
            // which Color.FromArgb rejects. Alpha is dropped, so the result is opaque.
            var ratio = blend / 255D;
            var inv = 1D - ratio;

            var red = (int)(color.R * inv + blendColor.R * ratio);
            var green = (int)(color.G * inv + blendColor.G * ratio);
            var blue = (int)(color.B * inv + blendColor.B * ratio);

            return Color.FromArgb(red, green, blue);
        }

        /// <summary>
        /// Uses blendColor's alpha as the weight, treating it as an overlay: alpha 0 leaves color's
        /// channels unchanged.
        /// </summary>
        public static Color Blend(this Color color, Color blendColor)
        {
            return color.Blend(blendColor, blendColor.A);
        }

        /// <summary>
        /// Multiplies a color by a percentage.
        /// </summary>
        /// <param name="color">The color to adjust.</param>
        /// <param name="percent">The percentage factor.</param>
        public static Color Darken(this Color color, Int32 percent)
        {
            if (percent < 0 || percent > 100)
                throw new ArgumentOutOfRangeException("percent");

            Byte a = color.A;
            // Each channel loses percent of itself, truncated: R 255 at 50 loses 127 and becomes
            // 128.
            int r = color.R - (int)((color.R / 100f) * percent),
                g = color.G - (int)((color.G / 100f) * percent),
                b = color.B - (int)((color.B / 100f) * percent);

            return Color.FromArgb(a, r, g, b);
        }

        /// <summary>
        /// Multiplies a color's inverse by a percentage.
        /// </summary>
        public static Color Lighten(this Color color, Int32 percent)
        {
            if (percent < 0 || percent > 100)
                throw new ArgumentOutOfRangeException("percent");

            // Each channel moves percent of the way toward 255 and is clamped at 255: R 55 at 50
            // gains 100 and becomes 155.
            Byte a = color.A,
                 r = ((255f - color.R) / 100f * percent) + color.R >= 255 ? (Byte)255 : (Byte)((255f - color.R) / 100f * percent + color.R),
                 g = ((255f - color.G) / 100f * percent) + color.G >= 255 ? (Byte)255 : (Byte)((255f - color.G) / 100f * percent + color.G),
                 b = ((255f - color.B) / 100f * percent) + color.B >= 255 ? (Byte)255 : (Byte)((255f - color.B) / 100f * percent + color.B);

            return Color.FromArgb(a, r, g, b);
        }
    }
}
