using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GalroTix.Tests
{
    [Collection("app")]
    public class StartTests
    {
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
                string status = string.Join(" ", app.Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text));
                Assert.Contains("9063-1000", status);
                Assert.Contains("9063-1001", status);
                Assert.Contains("Connected", status);
            });
        }
    }
}
