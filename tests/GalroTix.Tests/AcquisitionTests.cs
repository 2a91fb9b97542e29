/*
 * Exercises the running instrument through the one AppFixture session that every test in the "app"
 * collection shares. Each test first calls app.Choose to reset the inputs and pick a function. It
 * then drives settings and controls on the window's thread through app.Ui and checks three things:
 * the controls, the state of the Main and Dual units, and the lines the process printed. The
 * printed log only grows, so checks compare counts taken before and after an action. Tests that
 * open the SCADA view or change input 4's range put the session back in a finally block.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Settings;
using Xunit;

namespace GalroTix.Tests
{
    /// <summary>Start/Stop, refresh, meters, the range lock and the frames.</summary>
    [Collection("app")]
    public class AcquisitionTests
    {
        /// <summary>
        /// The same fixture instance, given by xUnit through the collection, for every test here.
        /// </summary>
        private readonly AppFixture app;

        public AcquisitionTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Counts occurrences of the exact text in the whole log; escaping makes the parentheses in
        /// "RefreshThyristor()" match literally instead of forming a regex group.
        /// </summary>
        private int Count(string line)
        {
            return Regex.Matches(app.Printed, Regex.Escape(line)).Count;
        }

        /// <summary>
        /// Invokes the button's OnClick through reflection on the window's thread, so the form's
        /// click handlers run as for a user click.
        /// </summary>
        private void ClickStartStop()
        {
            app.Ui(() => AppFixture.Raise(app.Form.HvdcGraphicPanel.ButtonStartStop, "OnClick", EventArgs.Empty));
        }

        /// <summary>Puts the units at these angles and takes a reading, as the meters then show.</summary>
        private void Read(float main, float dual)
        {
            // Writing "Refresh" asks for a reading, and Eventually polls until both meters equal
            // the angles set, so callers continue only once the reading has reached the form.
            app.Main.SetThyristorFiringAngle(main);
            app.Dual.SetThyristorFiringAngle(dual);
            app.Ui(() => app.Settings.WriteSetting("Refresh"));
            Assert.True(AppFixture.Eventually(() => app.Form.HvdcGraphicPanel.Meter1.Value == main && app.Form.HvdcGraphicPanel.Meter2.Value == dual));
        }

        [Theory]
        [InlineData(30f, 60f, 0)]
        [InlineData(60f, 30f, 1)]
        public void StartStopSwitchesTheUnitWhoseMeterReadsLowerFirst(float main, float dual, int first)
        {
            app.Choose(FunctionType.M167_1);
            Read(main, dual);
            // A snapshot of the log, so the Substring below holds only what the click printed.
            string printed = app.Printed;
            ClickStartStop();
            Assert.Equal(StartStopStatus.START, app.Ui(() => app.Settings["StartStop"].Value));
            string start = app.Printed.Substring(printed.Length);
            // With main 30 and dual 60, first is 0: unit 0's power-on line must come before unit
            // 1's.
            Assert.True(start.IndexOf("unit " + first + ": SetThyristorPower(True)") < start.IndexOf("unit " + (1 - first) + ": SetThyristorPower(True)"));
            Assert.True(app.Main.Power && app.Dual.Power);
            // The second click turns both units off again.
            ClickStartStop();
            Assert.False(app.Main.Power || app.Dual.Power);
        }

        [Fact]
        public void RefreshMenuAndButtonTakeOneReading()
        {
            app.Choose(FunctionType.W_RECTIFIER);
            // IDC control input enables the refresh item, menu 1 item 5; item 6 is continuous
            // refresh.
            app.Ui(() => app.Settings["ControlInput"].Value = ControlInputEnum.IDC);
            Assert.True(app.Ui(() => app.MenuItem(1, 5).Enabled));
            Assert.Contains("unit 0: RefreshThyristor()", app.CallsDuring(app.Main, () => app.MenuItem(1, 5).PerformClick()));
            Assert.Contains("unit 0: RefreshThyristor()", app.CallsDuring(app.Main,
                () => AppFixture.Raise(app.Form.HvdcGraphicPanel.RefreshButton, "OnClick", EventArgs.Empty)));
            // A single refresh leaves the refresh button unchecked.
            Assert.False(app.Ui(() => app.Form.HvdcGraphicPanel.RefreshButton.Checked));
            // Under knob control the refresh menus are off.
            app.Ui(() => app.Settings["ControlInput"].Value = ControlInputEnum.KNOB);
            Assert.False(app.Ui(() => app.MenuItem(1, 5).Enabled || app.MenuItem(1, 6).Enabled));
        }

        [Fact]
        public void ContinuousRefreshTogglesAReadingEvery500Ms()
        {
            app.Choose(FunctionType.W_RECTIFIER);
            app.Ui(() => app.Settings["ControlInput"].Value = ControlInputEnum.SCADA);
            app.Ui(() => app.MenuItem(1, 6).PerformClick());
            Assert.True(app.Ui(() => app.MenuItem(1, 6).Checked && app.Form.HvdcGraphicPanel.ContRefreshButton.Checked));
            int before = Count("unit 0: RefreshThyristor()");
            // At least two new readings show the refresh repeats on its own.
            Assert.True(AppFixture.Eventually(() => Count("unit 0: RefreshThyristor()") >= before + 2));
            app.Ui(() => AppFixture.Raise(app.Form.HvdcGraphicPanel.ContRefreshButton, "OnClick", EventArgs.Empty));
            Assert.False(app.Ui(() => app.MenuItem(1, 6).Checked || app.Form.HvdcGraphicPanel.ContRefreshButton.Checked));
            // The first sleep lets any reading started before the toggle reach the log; no line
            // may follow in the next 1100 ms.
            System.Threading.Thread.Sleep(700);
            int stopped = Count("unit 0: RefreshThyristor()");
            System.Threading.Thread.Sleep(1100);
            Assert.Equal(stopped, Count("unit 0: RefreshThyristor()"));
        }

        [Theory]
        [InlineData(FunctionType.M167_1, StartStopStatus.START, true)]
        [InlineData(FunctionType.M167_1, StartStopStatus.STOP, false)]
        [InlineData(FunctionType.W_RECTIFIER, StartStopStatus.START, false)]
        public void StartTurnsContinuousRefreshOnInM167Only(FunctionType function, StartStopStatus run, bool continuous)
        {
            app.Choose(function);
            // StartStop is set through the setting, not the button; only M167_1 with START turns
            // continuous refresh on.
            app.Ui(() => app.Settings["StartStop"].Value = run);
            Assert.Equal(continuous, app.Ui(() => app.MenuItem(1, 6).Checked));
            // STOP turns it off in every case and leaves the session stopped.
            app.Ui(() => app.Settings["StartStop"].Value = StartStopStatus.STOP);
            Assert.False(app.Ui(() => app.MenuItem(1, 6).Checked));
        }

        [Fact]
        public void MetersShowTheAnglesTheUnitsReport()
        {
            app.Choose(FunctionType.M167_1);
            Read(30f, 150f);
            app.Ui(() =>
            {
                Assert.True(app.Form.HvdcGraphicPanel.Meter1.Visible && app.Form.HvdcGraphicPanel.Meter2.Visible);
                // The meter's own Precision format gives "30.0".
                Assert.Equal("30.0", app.Form.HvdcGraphicPanel.Meter1.Value.ToString(app.Form.HvdcGraphicPanel.Meter1.Precision));
                Assert.Equal("Rectifier firing angle", app.Form.HvdcGraphicPanel.Meter1.Description);
            });
            // Outside M167_1 the meters are hidden and meter 1 reads 0.
            app.Choose(FunctionType.W_RECTIFIER);
            // A frame that would give 180 degrees for unit 0 still leaves meter 1 at 0 outside
            // M167_1.
            app.Ui(() => app.Form.UpdateData(new[] { 4095f, 0, 0, 0 }));
            app.Ui(() => Assert.False(app.Form.HvdcGraphicPanel.Meter1.Visible));
            Assert.Equal(0f, app.Form.HvdcGraphicPanel.Meter1.Value);
        }

        [Fact]
        public void AFrameGoesToTheMeterOfTheUnitThatSentIt()
        {
            app.Choose(FunctionType.M167_1);
            app.Ui(() =>
            {
                // The fourth value picks the unit, 1 for meter 2 and 0 for meter 1; the first
                // scales 4095 to 180 and 2047.5 to 90.
                app.Form.UpdateData(new[] { 4095f, 0, 0, 1 });
                app.Form.UpdateData(new[] { 2047.5f, 0, 0, 0 });
            });
            // Compared to three decimal places.
            Assert.Equal(90f, app.Form.HvdcGraphicPanel.Meter1.Value, 3);
            Assert.Equal(180f, app.Form.HvdcGraphicPanel.Meter2.Value, 3);
        }

        [Fact]
        public void ClosingTheWindowInTheScadaViewEndsItsContinuousRefresh()
        {
            app.Choose(FunctionType.M167_1);
            app.Ui(() => app.Form.ShowScada());
            try
            {
                // After the close in the SCADA view, the log must show no new reading for 1100 ms.
                app.Ui(() => app.Form.Close());
                System.Threading.Thread.Sleep(700);
                int closed = Count("unit 0: RefreshThyristor()");
                System.Threading.Thread.Sleep(1100);
                Assert.Equal(closed, Count("unit 0: RefreshThyristor()"));
            }
            finally
            {
                // Disposes the closed instrument's module, then Start opens a new window and
                // replaces app.Form, so later tests have a live form.
                RaltaLia.Instruments.GalroTix.GalroTix.GetApp().Module.Dispose();
                app.Start();
            }
        }

        [Fact]
        public void InputFourOffRangeE4LocksStartStopAndAsksTheHostOnce()
        {
            // The check runs on the window's thread: it stops the bridges there.
            bool? onWindowThread = null;
            // Subscribed only after START is set, so it records just the change the range check
            // makes, and whether it ran on the window's thread.
            SettingsHandler stopped = (sender, e) => onWindowThread = !app.Form.InvokeRequired;
            app.Ui(() => app.Settings["StartStop"].Value = StartStopStatus.START);
            app.Ui(() => app.Settings["StartStop"].SettingsChanged += stopped);
            try
            {
                // Moving unit 0's input 4 off E4 must lock StartStop and disable its button.
                app.Main.RangeInput4 = InputRangeE.E2;
                Assert.True(AppFixture.Eventually(() => app.Ui(() => app.Settings["StartStop"].ReadOnly && !app.Form.HvdcGraphicPanel.ButtonStartStop.Enabled)));
                app.Ui(() => app.Settings["StartStop"].SettingsChanged -= stopped);
                // Fails if the handler never ran, since onWindowThread then stays null.
                Assert.True(onWindowThread);
                // A function chosen earlier under E4 may still have had its request pending.
                System.Threading.Thread.Sleep(1200);
                // The count before choosing a new function; choosing it must add exactly one
                // request within 3.2 s.
                int asked = Count("host: SendRangeUpdateNeeded(E4)");
                app.Choose(FunctionType.M167_1);
                System.Threading.Thread.Sleep(3200);
                Assert.Equal(asked + 1, Count("host: SendRangeUpdateNeeded(E4)"));
                app.Ui(() => Assert.True(app.Settings["StartStop"].ReadOnly && !app.Form.HvdcGraphicPanel.ButtonStartStop.Enabled));
            }
            finally
            {
                // Restored in finally, so a failure does not leave the shared session locked.
                app.Main.RangeInput4 = InputRangeE.E4;
            }
            Assert.True(AppFixture.Eventually(() => app.Ui(() => !app.Settings["StartStop"].ReadOnly && app.Form.HvdcGraphicPanel.ButtonStartStop.Enabled)));
        }
    }
}
