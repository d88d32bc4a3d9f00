/*
 * Builds a rectangle outline with rounded corners as a GraphicsPath, which the caller owns and
 * should dispose.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Garrato.Windows.Forms.Extensions
{
    public static class GraphicsExtension
    {
        /// <summary>
        /// Creates a rounded rectangle path.
        /// </summary>
        public static GraphicsPath Rounded(this Rectangle r, int radius)
        {
            // Shrinking by one keeps the right and bottom edges inside the original bounds when
            // the path is stroked.
            r.Width -= 1;
            r.Height -= 1;

            // radius is used as the arc's box size, so each corner curve has half that radius. It
            // is capped at the shrunken sides, and zero or less gives square corners.
            if (radius > r.Width) radius = r.Width;
            if (radius > r.Height) radius = r.Height;
            var path = new GraphicsPath();
            if (radius <= 0)
            {
                path.AddRectangle(r);
            }
            else
            {
                path.AddArc(r.Left, r.Top, radius, radius, 180.0f, 90.0f);
                path.AddArc(r.Right - radius, r.Top, radius, radius, 270.0f, 90.0f);
                path.AddArc(r.Right - radius, r.Bottom - radius, radius, radius, 0.0f, 90.0f);
                path.AddArc(r.Left, r.Bottom - radius, radius, radius, 90.0f, 90.0f);
            }
            path.CloseFigure();
            return path;
        }
    }
}
