using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Garrato.Windows.Forms.Fonts;

namespace Garrato.Tests
{
    /// <summary>
    /// Runs WinForms code the way a control panel does under Mono: on one STA thread, with
    /// messages pumped while a test waits. Create controls only inside Run: Mono's
    /// WindowsFormsSynchronizationContext posts every await continuation to the thread that first
    /// used it, so that must be this thread, and the same one for every test.
    /// </summary>
    internal static class Ui
    {
        private static readonly BlockingCollection<Action> Actions = new BlockingCollection<Action>();
        private static Exception _handlerFailure;

        static Ui()
        {
            var thread = new Thread(() =>
            {
                // As the control panel's start does, before any window draws text.
                RuntimeHelpers.RunClassConstructor(typeof(FontAwesome).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(WindowsFormsSynchronizationContext).TypeHandle);
                foreach (var action in Actions.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Runs action on the UI thread and rethrows what it (or a WhenOpen handler) threw.
        /// Throws TimeoutException if it has not finished within a minute (say, a dialog nobody
        /// closed); the UI thread then stays blocked for the tests after it.
        /// </summary>
        public static void Run(Action action)
        {
            Exception failure = null;
            _handlerFailure = null;
            var done = new ManualResetEventSlim();
            Actions.Add(() =>
            {
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    failure = e;
                }

                done.Set();
            });

            if (!done.Wait(TimeSpan.FromMinutes(1)))
            {
                throw new TimeoutException("The UI action did not finish within a minute.");
            }

            failure = _handlerFailure ?? failure;
            if (failure != null)
            {
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
        }

        /// <summary>
        /// Pumps messages until condition holds; throws TimeoutException after timeoutMs.
        /// </summary>
        public static void PumpUntil(Func<bool> condition, int timeoutMs = 10000)
        {
            var deadline = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > deadline)
                {
                    throw new TimeoutException("The condition did not hold in time.");
                }

                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Calls handler once a form of type T is open and visible, for modal dialogs that a
        /// method shows by itself. Call it on the UI thread before showing. If handler throws, the
        /// form is closed and Run rethrows the exception.
        /// </summary>
        public static void WhenOpen<T>(Action<T> handler) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form == null)
                {
                    return;
                }

                timer.Dispose();
                try
                {
                    handler(form);
                }
                catch (Exception exception)
                {
                    _handlerFailure = exception;
                    form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Clicks control with the left mouse button at point (client coordinates), as the window
        /// messages of a real click do.
        /// </summary>
        public static void Click(Control control, Point point)
        {
            var wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);
            var position = new IntPtr((point.Y << 16) | (point.X & 0xFFFF));
            // WM_LBUTTONDOWN (MK_LBUTTON held) and then WM_LBUTTONUP.
            foreach (var (msg, keys) in new[] { (0x201, 1), (0x202, 0) })
            {
                var message = Message.Create(control.Handle, msg, new IntPtr(keys), position);
                var args = new object[] { message };
                wndProc.Invoke(control, args);
            }
        }
    }
}
