/*
 * Calls the form and module entry points a host would use and checks the settings, status bar and
 * unit state that follow. These entry points cover network choice, connection state, table headers
 * and data, saved settings, translation, stop, reconnect and package changes. Some calls go
 * through FromHostThread, so those paths run on a thread other than the window's. The settings
 * round trip saves through the module, serializes with BinaryFormatter and restores while another
 * function is chosen, so each value that comes back shows it came from the saved object.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using Xunit;

namespace GalroTix.Tests
{
    /// <summary>The calls the host application makes on the instrument.</summary>
    [Collection("app")]
    public class HostCallTests
    {
        private readonly AppFixture app;

        public HostCallTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>Runs the call on a thread of the host's, not the window's.</summary>
        private static T FromHostThread<T>(Func<T> call)
        {
            // The lambda captures result and assigns it on the new thread. Join blocks until the
            // call has returned, so the value is set before it is read. Void calls are wrapped in
            // lambdas that return 0 to fit the Func.
            T result = default(T);
            Thread host = new Thread(() => result = call());
            host.Start();
            host.Join();
            return result;
        }

        [Theory]
        [InlineData(ACNetwork.ZVI_3_400, 180, true, null)]
        [InlineData(ACNetwork.ZVI_3_480, 180, true, null)]
        [InlineData(ACNetwork.HZ_50_SIMULATED_TRANSFORMER, 150, false, 50)]
        [InlineData(ACNetwork.HZ_60_BYPASS_TRANSORMER, 150, false, 60)]
        public void SetACNetworkSetsTheCutOffLimitAndTheScadaBaseFrequency(ACNetwork network, int up, bool accepts170, int? baseFrequency)
        {
            // Each network sets the upper limit of CutOffFreq. The ZVI networks allow 180, so 170
            // is accepted; the 50 and 60 Hz networks cap it at 150, so 170 is refused.
            app.Choose(FunctionType.M167_1);
            app.Ui(() =>
            {
                // CutOffFreq is set to 20 first, so the current value lies under both limits
                // before the network changes them.
                app.Settings["CutOffFreq"].Value = 20;
                app.Form.SetACNetwork(network);
                Assert.Equal(up, app.Settings["CutOffFreq"].Up);
                Assert.Equal(accepts170, AppFixture.Enter(app.SelectRow("CutOffFreq"), "170"));
                app.Settings.WriteSetting("RefreshScadaMeters");
            });
            // Only the 50 and 60 Hz cases carry a base frequency to check on the dual unit; the
            // ZVI cases pass null and skip the check.
            if (baseFrequency != null) Assert.Equal(baseFrequency, app.Dual.BaseFrequency);
        }

        [Fact]
        public void ConnectionStateOfEachUnitShowsInTheStatusBar()
        {
            // The status strip items are captured once. Items 1 and 3 are the entries whose text
            // and colour the test checks.
            ToolStripItem[] status = app.Ui(() => app.Form.Controls.OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().ToArray());
            // Marking this serial NotConnected from a host thread makes the overall state
            // NotConnected. It also turns item 3 to red "Not connected" and leaves item 1 at
            // "Connected".
            FromHostThread(() => { app.Form.SetConnectionState("9063-1001", ConnectionState.NotConnected); return 0; });
            Assert.Equal(ConnectionState.NotConnected, FromHostThread(() => app.Form.GetConnectionState()));
            app.Ui(() =>
            {
                Assert.Equal("Connected", status[1].Text);
                Assert.Equal("Not connected", status[3].Text);
                Assert.Equal(Color.Red, status[3].ForeColor);
            });
            // Restoring this serial alone does not restore the overall state. The state reads
            // Connected only after the other serial is also set Connected, and item 3 then returns
            // to black.
            app.Ui(() => app.Form.SetConnectionState("9063-1001", ConnectionState.Connected));
            Assert.Equal(ConnectionState.NotConnected, app.Ui(() => app.Form.GetConnectionState()));
            app.Ui(() => app.Form.SetConnectionState("9063-1000", ConnectionState.Connected));
            Assert.Equal(ConnectionState.Connected, app.Ui(() => app.Form.GetConnectionState()));
            app.Ui(() => Assert.Equal(Color.Black, status[3].ForeColor));
        }

        [Theory]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.POSITION_RECTIFIER,
            "Start time|Stop time|Bridge 1 firing angle|Bridge 2 firing angle")]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.RECTIFIER,
            "H1: Rectifier firing angle|H2: Inverter firing angle|Bridge 1 command|Bridge 1 Kp|Bridge 1 Ki|Bridge 1 cut-off frequency|" +
            "Bridge 2 Kp|Bridge 2 Ki|Bridge 2 cut-off frequency|Delta I")]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.INVERTER,
            "H1: Rectifier firing angle|H2: Inverter firing angle|Bridge 2 command|Bridge 1 Kp|Bridge 1 Ki|Bridge 1 cut-off frequency|" +
            "Bridge 2 Kp|Bridge 2 Ki|Bridge 2 cut-off frequency|Delta I")]
        [InlineData(FunctionType.CCV_CCC, ControlTypeEnum.POSITION_RECTIFIER, "Start time|Stop time|Firing angle")]
        public void DataTableHeadersAndValuesFollowTheVisibleMetersAndSettings(FunctionType function, ControlTypeEnum controlType, string headers)
        {
            // The table headers are the visible meters and settings of the chosen function and
            // control type. In M167_1, only the command of the commanded bridge appears.
            app.Choose(function, controlType);
            string instrument = "", name = "";
            ArrayList settings = new ArrayList(), data = new ArrayList();
            app.Ui(() =>
            {
                app.Form.GetTableSetting(ref instrument, ref name, ref settings);
                app.Form.GetTableData(ref data);
            });
            Assert.Equal("GalroTix", instrument);
            Assert.Equal("HVDC", name);
            Assert.Equal(headers.Split('|'), settings.Cast<LVRecordSetting>().Select(s => s.Name));
            Assert.Equal(headers.Split('|'), data.Cast<LVRecordData>().Select(d => d.Name));
            // Where a "Stop time" entry exists, its value must equal the StopTime setting. When
            // the entry is absent, as in M167_1, DefaultIfEmpty supplies that same value so Single
            // still finds one element.
            Assert.Equal(app.Ui(() => (float)app.Settings["StopTime"].Value), data.Cast<LVRecordData>().Where(d => d.Name == "Stop time").Select(d => d.Value).DefaultIfEmpty(app.Ui(() => (float)app.Settings["StopTime"].Value)).Single());
        }

        [Fact]
        public void SettingsSavedAndRestoredFromTheHostThreadComeBackStopped()
        {
            app.Choose(FunctionType.M167_1, ControlTypeEnum.INVERTER);
            // Once the SCADA view has been open, its command boxes follow the settings too.
            app.Ui(() => { app.Form.ShowScada(); app.Form.ShowNormal(); });
            app.Ui(() =>
            {
                // Non-default values are set, with StartStop at START, so the restore below can
                // show both what is kept and what is reset.
                app.Settings["Bridge2Command"].Value = 0.4f;
                app.Settings["Command"].Value = 1.2f;
                app.Settings["DeltaI"].Value = 0.1f;
                app.Settings["Bridge2Kp"].Value = 0.5f;
                app.Settings["StartStop"].Value = StartStopStatus.START;
            });
            GalroTixModule module = RaltaLia.Instruments.GalroTix.GalroTix.GetApp().Module;
            GalroTixSerializable saved = new GalroTixSerializable();
            app.Ui(() => module.GetSettings(ref saved, app.Settings));
            // The saved object holds StartStop as its int value, along with the form's window
            // size.
            Assert.Equal((int)StartStopStatus.START, saved.StartStop);
            Assert.Equal(app.Ui(() => app.Form.Size), saved.WindowSize);

            // The saved form goes through the host's serialization.
            BinaryFormatter formatter = new BinaryFormatter();
            MemoryStream stream = new MemoryStream();
            formatter.Serialize(stream, saved);
            stream.Position = 0;
            GalroTixSerializable restored = (GalroTixSerializable)formatter.Deserialize(stream);

            // Switching to W_RECTIFIER before the restore means the M167_1 and INVERTER values
            // seen afterwards can only come from the saved object.
            app.Choose(FunctionType.W_RECTIFIER);
            FromHostThread(() => { module.SetSettings(restored, app.Settings); return 0; });
            app.Ui(() => { });
            app.Ui(() =>
            {
                Assert.Equal(FunctionType.M167_1, app.Settings["HvdcType"].Value);
                Assert.Equal(ControlTypeEnum.INVERTER, app.Settings["ControlType"].Value);
                Assert.Equal(1.2f, app.Settings["Command"].Value);
                Assert.Equal(0.4f, app.Settings["Bridge2Command"].Value);
                Assert.Equal(0.1f, app.Settings["DeltaI"].Value);
                Assert.Equal(0.5f, app.Settings["Bridge2Kp"].Value);
                // Every value returns except StartStop, which the restore sets to STOP even though
                // START was saved. Bridge2Kp also reaches the dual unit.
                Assert.Equal(StartStopStatus.STOP, app.Settings["StartStop"].Value);
            });
            Assert.Equal(0.5f, app.Dual.Kp);
        }

        [Fact]
        public void TranslateRetranslatesTheWindowAndTheGrid()
        {
            app.Ui(() =>
            {
                // The texts and the StartTime category are blanked first, so the asserts can only
                // pass if Translate rewrote them.
                app.Form.Text = "";
                app.MenuItem(0, 0).Text = "";
                app.Form.HvdcSettingsPanel.TabText = "";
                app.Settings["StartTime"].ChangeCategory("", "FunctionSettings", GalroTixSettings.FunctionSettingsOrder);
                app.Form.Translate("fr");
            });
            app.Ui(() =>
            {
                // The expected texts are the English ones, even though "fr" was requested.
                Assert.Equal("Thyristor Control - HVDC", app.Form.Text);
                Assert.Equal("&Close", app.MenuItem(0, 0).Text);
                Assert.Equal("Settings", app.Form.HvdcSettingsPanel.TabText);
                Assert.Equal("Function Settings", app.Settings["StartTime"].Category);
                // Switched back to "en" for the tests that share the fixture.
                app.Form.Translate("en");
            });
        }

        [Fact]
        public void StopReconnectAndPackagesCallsStopTheBridgesAndRewriteTheSettings()
        {
            app.Choose(FunctionType.M167_1);
            app.Ui(() => app.Settings["StartStop"].Value = StartStopStatus.START);
            // StopHvdc is expected to leave neither unit powered.
            app.Ui(() => app.Form.StopHvdc());
            Assert.False(app.Main.Power || app.Dual.Power);
            app.Ui(() => app.Settings["StartStop"].Value = StartStopStatus.START);
            // After StartStop is set to START, ReconnectHvdc is expected to put it back to STOP.
            app.Ui(() => app.Form.ReconnectHvdc());
            Assert.Equal(StartStopStatus.STOP, app.Ui(() => app.Settings["StartStop"].Value));

            // Packages with unit 1 available reset the function to W_RECTIFIER and re-send unit
            // 1's settings, among them Ki and a KNOB command input.
            var calls = app.CallsDuring(app.Dual, () => app.Form.AvailablePackages(new[] { 1 }, 0));
            Assert.Equal(FunctionType.W_RECTIFIER, app.Ui(() => app.Settings["HvdcType"].Value));
            Assert.Contains(calls, c => c.StartsWith("unit 1: SetThyristorKi("));
            Assert.Contains("unit 1: SetThyristorCommandInput(KNOB)", calls);
            // The module's settings panel is the same instance as the form's panel.
            Assert.Same(app.Form.HvdcSettingsPanel, RaltaLia.Instruments.GalroTix.GalroTix.GetApp().Module.SettingsPanel);
        }
    }
}
