/*
 * Fixed brand palette and typeface names, exposed as read-only static properties that build a
 * fresh opaque Color on each read, so callers cannot change the shared values. There are four base
 * colours: primary blue, secondary aqua and two light greys. Each comes in tints at 80, 60, 40 and
 * 20.
 */
using System.Drawing;

namespace Garrato.Windows.Forms.Styling
{
    public static class GarratoBrand
    {
        /// <summary>Primary</summary>
        public static Color GarratoBlue { get { return Color.FromArgb(1, 67, 92); } }
        /// <summary>Secondary</summary>
        public static Color GarratoAqua { get { return Color.FromArgb(81, 194, 184); } }
        /// <summary>
        /// Two neutral greys; the Dark one is the darker of the pair, 209 against 228 on red.
        /// </summary>
        public static Color GarratoNordicDark { get { return Color.FromArgb(209, 211, 212); } }
        public static Color GarratoNordicLight { get { return Color.FromArgb(228, 229, 230); } }
        /// <summary>
        /// The numeric suffix marks a lighter tint of the base colour, and lower numbers are
        /// lighter. For example, GarratoBlue is 1,67,92 and GarratoBlue20 is 206,217,222.
        /// </summary>
        public static Color GarratoBlue80 { get { return Color.FromArgb(60, 102, 122); } }
        /// <summary>
        /// Tints follow the same 80, 60, 40, 20 order for each base colour, and each step is a
        /// fixed value rather than one computed from the base.
        /// </summary>
        public static Color GarratoAqua80 { get { return Color.FromArgb(118, 205, 197); } }
        public static Color GarratoNordicDark80 { get { return Color.FromArgb(218, 219, 220); } }
        public static Color GarratoNordicLight80 { get { return Color.FromArgb(234, 235, 236); } }
        public static Color GarratoBlue60 { get { return Color.FromArgb(109, 140, 155); } }
        public static Color GarratoAqua60 { get { return Color.FromArgb(151, 218, 212); } }
        public static Color GarratoNordicDark60 { get { return Color.FromArgb(227, 228, 229); } }
        public static Color GarratoNordicLight60 { get { return Color.FromArgb(239, 240, 240); } }
        public static Color GarratoBlue40 { get { return Color.FromArgb(157, 179, 188); } }
        public static Color GarratoAqua40 { get { return Color.FromArgb(229, 244, 242); } }
        public static Color GarratoNordicDark40 { get { return Color.FromArgb(247, 248, 248); } }
        public static Color GarratoNordicLight40 { get { return Color.FromArgb(251, 251, 251); } }
        public static Color GarratoBlue20 { get { return Color.FromArgb(206, 217, 222); } }
        public static Color GarratoAqua20 { get { return Color.FromArgb(242, 249, 248); } }
        /// <summary>
        /// Same value as GarratoNordicLight40, 251,251,251.
        /// </summary>
        public static Color GarratoNordicDark20 { get { return Color.FromArgb(251, 251, 251); } }
        public static Color GarratoNordicLight20 { get { return Color.FromArgb(253, 253, 253); } }

        /// <summary>
        /// Only family names are returned; nothing here loads the font or checks that it exists on
        /// the machine.
        /// </summary>
        public static string PrimaryTypeface { get { return "Poppins"; } }
        public static string SecondaryTypeface { get { return "Arial"; } }
    }
}
