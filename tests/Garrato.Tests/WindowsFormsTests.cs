/*
 * Tests the shared WinForms controls on Ui's single UI thread: the test-connection dialog's
 * outcome, log and cancellation, the tab selector's click handling, and the icon font's drawing.
 * Outcome shows the dialog over a form and lets a WhenOpen handler wait for a result, copy it and
 * close the dialog. Connectivity lets each test decide how the connection test behaves. The LDAP
 * case uses a real LdapConnectivity against the directory server that DirectoryStandIn.Start
 * provides.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Encoding.Interop;
using Garrato.Net.RestClient.Interfaces;
using Garrato.Office.AddressBookReplicator.Configuration;
using Garrato.Office.AddressBookReplicator.Replication;
using Garrato.Windows.Forms.Controls;
using Garrato.Windows.Forms.Dialogs;
using Garrato.Windows.Forms.Fonts;
using Garrato.Windows.Forms.Styling;
using Xunit;

namespace Garrato.Tests
{
    /// <summary>
    /// The shared controls: the test-connection dialog, the tab selector and the icon font.
    /// </summary>
    public class WindowsFormsTests
    {
        /// <summary>
        /// A connectivity test that writes a line and then runs test until the token is cancelled.
        /// </summary>
        private class Connectivity : IConnectivity
        {
            /// <summary>
            /// Each test supplies this delegate. It receives the dialog's cancellation token, so a
            /// test can observe what closing the dialog does.
            /// </summary>
            public Func<CancellationToken, Task<bool>> Run;

            public Task<bool> Test(Action<string> logger, CancellationToken cancellationToken)
            {
                // The line is logged before Run is called, so the Log box holds a known line even
                // when Run faults.
                logger("Contacting the server");
                return Run(cancellationToken);
            }
        }

        /// <summary>
        /// Shows the dialog over a form, waits for an outcome other than the "Testing" one and
        /// returns the outcome's text and colour and the log.
        /// </summary>
        private static (string, Color, string) Outcome(IConnectivity connectivity)
        {
            // The handler writes this on the UI thread, and it is read after Ui.Run returns, which
            // happens only once the modal Show has ended.
            var result = (string.Empty, Color.Empty, string.Empty);
            Ui.Run(() =>
            {
                using (var owner = new Form())
                {
                    // The owner is shown first so the dialog opens over a visible form.
                    owner.Show();
                    // The handler is registered before Show because Show blocks until the dialog
                    // closes. It runs from a timer inside the dialog's message loop.
                    Ui.WhenOpen<GarratoTestConnectionDialog>(dialog =>
                    {
                        var outcome = dialog.Controls.Find("Outcome", true).Single();
                        // Messages keep pumping while waiting, so the test's result can reach the
                        // dialog and change the text away from Testing.
                        Ui.PumpUntil(() => !outcome.Text.StartsWith("Testing"));
                        // Text, colour and log are copied before Close, because Close ends Show
                        // and the using block then disposes the owner.
                        result = (outcome.Text, outcome.BackColor, dialog.Controls.Find("Log", true).Single().Text);
                        dialog.Close();
                    });
                    GarratoTestConnectionDialog.Show(owner, connectivity, "127.0.0.1");
                }
            });
            return result;
        }

        [Fact]
        public void TestConnectionShowsTheSuccessOfLdapConnectivity()
        {
            using (var directory = DirectoryStandIn.Start())
            {
                // The settings that the LDAP dialog's Test Connection hands over.
                var connectivity = new LdapConnectivity(new LdapConfiguration
                {
                    ServerName = directory.Server,
                    Authentication = LdapAuthentication.Basic,
                    UserName = DirectoryStandIn.BindDn,
                    Password = Base52.Encode(DirectoryStandIn.BindPassword)
                });

                var (text, color, _) = Outcome(connectivity);

                Assert.Equal("Connection succeeded.", text);
                // The outcome's back colour carries the result: StyleManager.SuccessColor here,
                // ErrorColor for a failure.
                Assert.Equal(StyleManager.SuccessColor, color);
            }
        }

        [Fact]
        public void TestConnectionShowsTheLoggedLinesAndTheMessageOfAFaultedTest()
        {
            // The exception is thrown inside Task.Run, so Test returns a faulted task instead of
            // throwing. The dialog then shows "Connection failed: " followed by the fault's
            // message.
            var connectivity = new Connectivity
            {
                Run = token => Task.Run(new Func<bool>(() => throw new InvalidOperationException("Server refused")))
            };

            var (text, color, log) = Outcome(connectivity);

            Assert.Equal("Connection failed: Server refused", text);
            Assert.Equal(StyleManager.ErrorColor, color);
            Assert.Equal("Contacting the server", log.Trim());
        }

        [Fact]
        public void ClosingTheTestConnectionDialogCancelsTheTest()
        {
            // This keeps the token the dialog hands over, so the check after Ui.Run can inspect it
            // once the dialog is gone.
            var token = CancellationToken.None;
            var connectivity = new Connectivity
            {
                Run = async cancellationToken =>
                {
                    token = cancellationToken;
                    // The delay never ends by itself, only through cancellation, so the dialog
                    // stays in Testing until it is closed.
                    await Task.Delay(Timeout.Infinite, cancellationToken);
                    return true;
                }
            };

            Ui.Run(() =>
            {
                Ui.WhenOpen<GarratoTestConnectionDialog>(dialog =>
                {
                    // The token is not yet cancelled while the dialog is open, so the cancellation
                    // checked at the end comes from this click.
                    Assert.False(token.IsCancellationRequested);
                    dialog.CancelButton.PerformClick();
                });
                // No owner is passed here, unlike in Outcome.
                GarratoTestConnectionDialog.Show(null, connectivity, "127.0.0.1");
            });

            Assert.True(token.IsCancellationRequested);
        }

        [Fact]
        public void TabSelectorSelectsThePageOfTheClickedHeader()
        {
            Ui.Run(() =>
            {
                using (var form = new Form { ClientSize = new Size(600, 400) })
                {
                    var tabs = new GarratoTabControl { Dock = DockStyle.Fill };
                    tabs.TabPages.Add("Configuration");
                    tabs.TabPages.Add("Status");
                    tabs.TabPages.Add("Logs");
                    // A height of 48 puts y = 24 in the middle of the strip for the clicks below.
                    var selector = new GarratoTabSelector { Dock = DockStyle.Top, Height = 48, BaseTabControl = tabs };
                    form.Controls.Add(tabs);
                    form.Controls.Add(selector);
                    // The last page is selected first, so the first header click shows up as a
                    // change.
                    tabs.SelectedIndex = 2;
                    form.Show();
                    // DoEvents lets the shown form handle its pending messages before the clicks
                    // are sent.
                    Application.DoEvents();

                    // Clicking along the strip from left to right: the margin leaves the page
                    // selected, then the headers select their pages in order.
                    var selected = new[] { 2 }.ToList();
                    // The loop clicks every 5 pixels across the strip. selected records an index
                    // only when it differs from the last one, so repeated clicks over the margin
                    // or one header add nothing.
                    for (var x = 0; x < selector.Width; x += 5)
                    {
                        Ui.Click(selector, new Point(x, 24));
                        if (tabs.SelectedIndex != selected.Last())
                        {
                            selected.Add(tabs.SelectedIndex);
                        }
                    }

                    // Trace: the left margin keeps page 2, then the headers select 0, 1 and 2 in
                    // turn. Clicks past the last header leave page 2 selected.
                    Assert.Equal(new[] { 2, 0, 1, 2 }, selected);
                    Assert.Same(tabs.TabPages[2], tabs.SelectedTab);
                }
            });
        }

        [Fact]
        public void FontAwesomeDrawsGlyphsOfItsEmbeddedFont()
        {
            // The glyph is drawn at size 24 into a white 48 × 48 bitmap, so the dark pixels come
            // only from the glyph.
            using (var font = FontAwesome.GetIconFont(24))
            using (var bitmap = new Bitmap(48, 48))
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                graphics.DrawString(char.ConvertFromUtf32((int)IconType.cloud_upload), font, Brushes.Black, 0, 0);
                // Index i maps to column i % 48 and row i / 48, and a pixel whose red value is
                // below 128 counts as dark.
                var dark = Enumerable.Range(0, 48 * 48).Count(i => bitmap.GetPixel(i % 48, i / 48).R < 128);

                Assert.Equal("FontAwesome", font.FontFamily.Name);
                Assert.True(font.Height > 20, $"height {font.Height}");
                // The glyph has about 560 dark pixels; a fallback font's box with the hex code
                // about 220.
                Assert.True(dark > 400, $"{dark} dark pixels");
            }
        }
    }
}
