using Garrato.Windows.Forms.Platform;
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Runtime.InteropServices;

namespace Garrato.Windows.Forms.Fonts
{
    /// <summary>
    /// Provides methods to embed and access the FontAwesome
    /// Truetype font from the assembly embedded resources.
    /// </summary>
    public static class FontAwesome
    {
        private static readonly PrivateFontCollection AwesomeCollection;

        /// <summary>
        /// The static constructor runs once before first use, so the font is loaded before
        /// GetIconFont can run.
        /// </summary>
        static FontAwesome()
        {
            AwesomeCollection = new PrivateFontCollection();
            LoadEmbeddedFont();
        }


        /// <summary>
        /// Get a FontAwesome specific font with the specified size.
        /// </summary>
        /// <param name="size">The size of the font in points.</param>
        /// <returns>The requested icon font.</returns>
        public static Font GetIconFont(float size)
        {
            // Families[0] requires the embedded resource to have added a family. Every call
            // returns a new Font.
            // Off Windows libgdiplus cannot draw with a private collection's family, so the font
            // is asked for by name, which Win32.AddFontMemResourceEx made known to the process.
            if (!Win32.IsWindows)
            {
                return new Font(AwesomeCollection.Families[0].Name, size, GraphicsUnit.Point);
            }

            return new Font(AwesomeCollection.Families[0], size, GraphicsUnit.Point);
        }

        /// <summary>Gets an icon font with a font size adjusted to fit the container width.</summary>
        public static Font GetAdjustedIconFont(Graphics g, string graphicString, 
            int containerWidth, int maxFontSize, int minFontSize, bool smallestOnFail)
        {
            // Sizes step down by half a point. For example, max 20 and min 10 try 20, 19.5 and so
            // on down to 10, which is 21 measurements.
            for (var adjustedSize = (double)maxFontSize;
                adjustedSize >= minFontSize;
                adjustedSize = adjustedSize - 0.5)
            {
                var testFont = GetIconFont((float)adjustedSize);
                var measuredSize = g.MeasureString(graphicString, testFont);

                // The measured width is rounded to an int, and it must be strictly smaller than
                // the container width.
                if (containerWidth > Convert.ToInt32(measuredSize.Width))
                    return testFont;

                testFont.Dispose();
            }

            // No size fits here, so the returned font may still overflow the container.
            return GetIconFont(smallestOnFail ? minFontSize : maxFontSize);
        }

        /// <summary>
        /// Load embedded FontAwesome font into memory.
        /// </summary>
        public static void LoadEmbeddedFont()
        {
            var fontdata = Properties.Resources.fontawesome_webfont;

            // An unmanaged buffer is used because both font calls below take a pointer, not a
            // managed array. The collection reads the font from it for as long as it is used, so it
            // is freed only when loading fails.
            var fontPtr = Marshal.AllocCoTaskMem(fontdata.Length);

            try
            {
                Marshal.Copy(fontdata, 0, fontPtr, fontdata.Length);

                AwesomeCollection.AddMemoryFont(fontPtr, fontdata.Length);

                Win32.AddFontMemResourceEx(fontPtr, fontdata.Length);

            }
            catch
            {
                Marshal.FreeCoTaskMem(fontPtr);
                throw;
            }
        }
    }
}
