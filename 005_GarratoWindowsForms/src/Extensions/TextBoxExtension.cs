using Garrato.Windows.Forms.Platform;
using System;
using System.Windows.Forms;

namespace Garrato.Windows.Forms.Extensions
{
    public static class TextBoxExtension
    {
        /// <summary>
        /// This edit-control message sets the hint text that shows while the box is empty.
        /// </summary>
        internal const int EM_SETCUEBANNER = 0x1501;

        /// <summary>
        /// Sets the "cue" banner shown while the control is empty.
        /// Example:
        /// myTextBox.SetCue("some string");
        /// </summary>
        /// <param name="control">This control.</param>
        /// <param name="placeholder">The placeholder value that should be displayed.</param>
        public static void SetCue(this Control control, string placeholder)
        {
            // A zero wParam hides the hint while the box has focus. Reading Handle creates the
            // window if it does not exist yet.
            Win32.SendMessage(control.Handle, EM_SETCUEBANNER, IntPtr.Zero, placeholder);
        }
    }
}
