/*
 * Maps control roles (border, background, text, hover, disabled and status) to colours, and fixes
 * shared border, corner, indicator and padding sizes.
 */
using System.Drawing;

namespace Garrato.Windows.Forms.Styling
{
    /// <summary>
    /// Shared control styling. The colours resolve through GarratoBrand on every read, so palette
    /// edits reach every user of these properties.
    /// </summary>
    public static class StyleManager
    {
        #region Properties
        /// <summary>
        /// BorderColor is the lighter 40 tint, while DefaultBorderColor is the full primary blue.
        /// </summary>
        public static Color BorderColor { get { return GarratoBrand.GarratoBlue40; } }
        public static Color BackColor { get { return Color.White; } }
        public static Color ForeColor { get { return GarratoBrand.GarratoBlue; } }
        public static Color DisabledBackColor { get { return GarratoBrand.GarratoNordicLight; } }
        public static Color DefaultBorderColor { get { return GarratoBrand.GarratoBlue; } }
        public static Color HotColor { get { return GarratoBrand.GarratoAqua; } }
        public static Color HotBackColor { get { return GarratoBrand.GarratoAqua20; } }
        /// <summary>
        /// Status colours are system named colours rather than brand ones.
        /// </summary>
        public static Color SuccessColor { get { return Color.YellowGreen; } }
        public static Color ErrorColor { get { return Color.Firebrick; } }
        public static Color WarningColor { get { return Color.Chocolate; } }
        /// <summary>
        /// These are static readonly rather than const, so other assemblies read the current value
        /// at run time instead of compiling it in. They cannot be reassigned after type
        /// initialisation.
        /// </summary>
        public static readonly int BorderWidth = 1;
        public static readonly int CornerRadius = 5;
        public static readonly int HotBorderWidth = 2;
        public static readonly int IndicatorWidth = 4;
        public static readonly int Padding = 8;

        #endregion
    }
}
