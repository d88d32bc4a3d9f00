using Garrato.Windows.Forms.Fonts;
using Garrato.Windows.Forms.Platform;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;

namespace Garrato.Office.AddressBookReplicator.UI
{
    internal static class Program
    {
        /// <summary>
        /// One control panel at a time: a second start asks the running one to come forward
        /// (MainForm.WndProc handles WM_SHOWME) and ends.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            using (new Mutex(true, "Garrato Address Book Replicator Control Panel", out var createdNew))
            {
                if (!createdNew)
                {
                    Win32.PostMessage(Win32.HWND_BROADCAST, Win32.WM_SHOWME, IntPtr.Zero, IntPtr.Zero);
                    return;
                }

                // The icon font is loaded before any text is drawn: under Mono, libgdiplus only
                // draws with fonts that fontconfig knew when the process first drew text.
                RuntimeHelpers.RunClassConstructor(typeof(FontAwesome).TypeHandle);
                Application.EnableVisualStyles();
                Application.Run(new MainForm());
            }
        }
    }
}
