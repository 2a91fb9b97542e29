/*
 * xUnit tests that drive one running application, shared through AppFixture in the "app"
 * collection, and check startup, File > Close and Help > Contents. Form and control work runs on
 * the UI thread through app.Ui. The calls made to unit 0 (Main) and unit 1 (Dual) are read back as
 * recorded strings. The close test cancels the close and reopens both units, so later tests start
 * from the same state.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GalroTix.Tests
{
    /// <summary>The start, File > Close and Help > Contents.</summary>
    [Collection("app")]
    public class StartTests
    {
        /// <summary>
        /// One fixture instance is shared by every test in the collection, so the tests must leave
        /// the form and units as they found them.
        /// </summary>
        private readonly AppFixture app;

        public StartTests(AppFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void StartOpensTheWindowOnBothUnitsAndWritesThePackage()
        {
            Assert.True(app.Main.Opened);
            Assert.True(app.Dual.Opened);
            Assert.Contains("unit 0: SetThyristorType(W_RECTIFIER)", app.Main.GetCalls());
            Assert.Contains("unit 1: SetThyristorType(W_RECTIFIER)", app.Dual.GetCalls());
            app.Ui(() =>
            {
                Assert.Equal(DockState.DockRight, app.Form.HvdcSettingsPanel.DockState);
                Assert.True(app.Form.HvdcSettingsPanel.Visible);
                Assert.True(app.Form.DiagramPanel.Visible);
                Assert.True(app.Form.HvdcGraphicPanel.Visible);
                Assert.Equal("Thyristor Control - HVDC", app.Form.Text);
                // Single() throws if the form has no StatusStrip or more than one.
                string status = string.Join(" ", app.Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Equal("Bridge 1 S/N: 9063-1000 Connected Bridge 2 S/N: 9063-1001 Connected", status);
            });
        }

        [Fact]
        public void FileCloseStopsTheBridgesWritesAllSettingsAndClosesTheThyristors()
        {
            // The close is cancelled after the program's own closing handler has run, so the
            // window stays for the other tests.
            CancelEventHandler keepOpen = (sender, e) => e.Cancel = true;
            // The handler is added after the program's own handler, so it runs last and cancels
            // the close.
            app.Ui(() => app.Form.FormClosing += new FormClosingEventHandler(keepOpen));
            try
            {
                // Counted before the click so that only calls made by the close are checked.
                int dualBefore = app.Dual.GetCalls().Count;
                var main = app.CallsDuring(app.Main, () => app.MenuItem(0, 0).PerformClick());
                Assert.Equal("unit 0: SetThyristorPower(False)", main.First());
                Assert.Contains(main, c => c.StartsWith("unit 0: SetThyristorKi("));
                Assert.Equal("unit 0: CloseThyristors()", main.Last());
                // The settings backup reaches every bridge 2 setting of the dual unit.
                var dual = app.Dual.GetCalls().Skip(dualBefore).ToList();
                foreach (string call in new[] { "FiringAngle", "Output1P", "Output3N", "ControlInput", "Kp" })
                    Assert.Contains(dual, c => c.StartsWith("unit 1: SetThyristor" + call + "("));
                Assert.False(app.Main.Opened);
                Assert.False(app.Dual.Opened);
            }
            finally
            {
                // A new wrapper around the same keepOpen compares equal to the one added, so this
                // removes it.
                app.Ui(() => app.Form.FormClosing -= new FormClosingEventHandler(keepOpen));
                // Reopens both units for the tests that follow.
                app.Ui(() => { app.Main.OpenThyristors(); app.Dual.OpenThyristors(); });
            }
        }

        [Fact]
        public void HelpContentsShowsItsMessageBox()
        {
            // The click is posted rather than run, because the modal box would block this thread;
            // the test then polls for a form titled "Help".
            app.Form.BeginInvoke((MethodInvoker)(() => app.MenuItem(2, 0).PerformClick()));
            Form box = null;
            Assert.True(AppFixture.Eventually(() =>
                (box = app.Ui(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Help"))) != null));
            app.Ui(() => box.Close());
        }
    }
}
