using System;
using System.Runtime.InteropServices;

namespace Garrato.Windows.Forms.Platform
{
    /// <summary>
    /// Windows API calls. The calls that only Windows has are made only on Windows, so nothing
    /// here throws EntryPointNotFoundException elsewhere (under Mono, for example).
    /// </summary>
    public static class Win32
    {
        public static readonly IntPtr HWND_BROADCAST = new IntPtr(0xFFFF);

        /// <summary>
        /// Asks a running control panel to show itself. A fixed number in the WM_APP range
        /// (0x8000-0xBFFF), so no registration call is needed.
        /// </summary>
        public const int WM_SHOWME = 0x8000 + 0x2A7;

        private static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32", CharSet = CharSet.Unicode)]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("gdi32", EntryPoint = "AddFontMemResourceEx")]
        private static extern IntPtr AddFontMemResourceExNative(IntPtr pbFont, uint cbFont, IntPtr pdv, ref uint pcFonts);

        /// <summary>
        /// Posts a message, for example WM_SHOWME to HWND_BROADCAST. Returns false off Windows.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return IsWindows && PostMessageNative(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Installs a font from memory for this process. Returns IntPtr.Zero off Windows, where
        /// the PrivateFontCollection alone serves the font.
        /// </summary>
        public static IntPtr AddFontMemResourceEx(IntPtr pbFont, int cbFont)
        {
            if (!IsWindows)
            {
                return IntPtr.Zero;
            }

            uint fonts = 0;
            return AddFontMemResourceExNative(pbFont, (uint)cbFont, IntPtr.Zero, ref fonts);
        }
    }
}
