using System;
using System.IO;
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

        internal static bool IsWindows => Environment.OSVersion.Platform == PlatformID.Win32NT;

        [DllImport("user32", EntryPoint = "SendMessageW", CharSet = CharSet.Unicode)]
        private static extern IntPtr SendMessageNative(IntPtr hWnd, int msg, IntPtr wParam, string lParam);

        [DllImport("user32", EntryPoint = "PostMessage")]
        private static extern bool PostMessageNative(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("gdi32", EntryPoint = "AddFontMemResourceEx")]
        private static extern IntPtr AddFontMemResourceExNative(IntPtr pbFont, uint cbFont, IntPtr pdv, ref uint pcFonts);

        [DllImport("libfontconfig.so.1")]
        private static extern bool FcConfigAppFontAddFile(IntPtr config, string file);

        /// <summary>
        /// Sends a message with a string. Returns IntPtr.Zero off Windows, where Mono has no
        /// Unicode SendMessage.
        /// </summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, string lParam)
        {
            return IsWindows ? SendMessageNative(hWnd, msg, wParam, lParam) : IntPtr.Zero;
        }

        /// <summary>
        /// Posts a message, for example WM_SHOWME to HWND_BROADCAST. Returns false off Windows.
        /// </summary>
        public static bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            return IsWindows && PostMessageNative(hWnd, msg, wParam, lParam);
        }

        /// <summary>
        /// Makes a font in memory known to this process by its family name. Off Windows, fontconfig
        /// gets the font as an application font from a temporary file that lives as long as the
        /// process. Returns IntPtr.Zero on failure.
        /// </summary>
        public static IntPtr AddFontMemResourceEx(IntPtr pbFont, int cbFont)
        {
            if (IsWindows)
            {
                uint fonts = 0;
                return AddFontMemResourceExNative(pbFont, (uint)cbFont, IntPtr.Zero, ref fonts);
            }

            var bytes = new byte[cbFont];
            Marshal.Copy(pbFont, bytes, 0, cbFont);
            var path = Path.GetTempFileName();
            File.WriteAllBytes(path, bytes);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => File.Delete(path);

            return FcConfigAppFontAddFile(IntPtr.Zero, path) ? new IntPtr(1) : IntPtr.Zero;
        }
    }
}
