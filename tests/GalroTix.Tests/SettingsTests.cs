/*
 * Sets values through the settings object, the grid rows, the knobs and the mouse wheel. It then
 * checks which grid rows are visible, their order and names, and the calls recorded on each unit.
 * The tests read CallsDuring's result as call strings such as "unit 0: SetThyristorCommand(50)"
 * and assert the exact text of unit index, method and argument. Choose forwards to the fixture
 * with POSITION_RECTIFIER as the default control type.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Settings;
using Xunit;

namespace GalroTix.Tests
{
    /// <summary>The settings grid, the knobs and what reaches the units.</summary>
    [Collection("app")]
    public class SettingsTests
    {
        private readonly AppFixture app;

        public SettingsTests(AppFixture app)
        {
            this.app = app;
        }

        private void Choose(FunctionType function, ControlTypeEnum controlType = ControlTypeEnum.POSITION_RECTIFIER)
        {
            app.Choose(function, controlType);
        }

        private string[] GridRows()
        {
            // Names of all visible setting properties, with the rows whose category has the most
            // tab characters first. The categories test trims these leading tabs, and this
            // ordering is expected to put the Function Selection rows on top.
            return app.Ui(() => TypeDescriptor.GetProperties(app.Settings).Cast<PropertyDescriptor>()
                .OrderByDescending(d => d.Category.Count(c => c == '\t')).Select(d => d.Name).ToArray());
        }

        [Fact]
        public void ChoosingM167InTheGridShowsItsSettingsAndConfiguresTheUnits()
        {
            Choose(FunctionType.W_RECTIFIER);
            // Enters M167_1 in the HvdcType row while recording the main unit's calls.
            var main = app.CallsDuring(app.Main, () => Assert.True(AppFixture.Enter(app.SelectRow("HvdcType"), "M167_1")));

            // Both lists are sorted, so only the set of visible rows matters here; the next assert
            // checks the first three rows.
            Assert.Equal(new[]
            {
                "HvdcType",
                "ControlType", "StartStop",
                "Bridge1SN", "CommandInput", "Command", "InverterLimit", "ArcCosine", "Kp", "Ki", "CutOffFreq",
                "Bridge2SN", "Bridge2CommandInput", "Bridge2Command", "Bridge2InverterLimit", "Bridge2ArcCosine", "Bridge2Kp", "Bridge2Ki", "Bridge2CutOffFreq"
            }.OrderBy(n => n), GridRows().OrderBy(n => n));
            // The first three rows are put in a fixed order, HvdcType first and then the rest
            // alphabetically, so their order among themselves does not matter.
            Assert.Equal(new[] { "HvdcType", "ControlType", "StartStop" }, GridRows().Take(3).OrderBy(n => n == "HvdcType" ? 0 : 1).ThenBy(n => n).ToArray());
            app.Ui(() =>
            {
                Assert.Equal("Function", TypeDescriptor.GetProperties(app.Settings)["HvdcType"].DisplayName);
                Assert.Equal(StartStopStatus.STOP, app.Settings["StartStop"].Value);
                // In M167_1 the knobs become rectifier and inverter commands, with the first one
                // limited to 2.
                Assert.Equal("Rectifier command", app.Form.HvdcGraphicPanel.FirstKnobGrpBox.Text);
                Assert.Equal(2f, app.Form.HvdcGraphicPanel.FirstKnobButton.MaxValue);
                Assert.Equal("Inverter command", app.Form.HvdcGraphicPanel.SecondKnobGrpBox.Text);
            });
            // Choosing M167_1 gives the main unit its type, I2 feedback, a feedback maximum and a
            // command of 50. It also sets the dual unit's type.
            Assert.Contains("unit 0: SetThyristorType(M167_1)", main);
            Assert.Contains("unit 0: SetThyristorFeedback(I2)", main);
            Assert.Contains("unit 0: SetThyristorFeedbackMax(1)", main);
            Assert.Contains("unit 0: SetThyristorCommand(50)", main);
            Assert.Equal(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.M167_1, app.Dual.Type);
        }

        [Theory]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.POSITION_RECTIFIER,
            "HvdcType ControlType StartStop StartTime StopTime Bridge1SN ControlInput FiringAngle Bridge2SN Bridge2ControlInput Bridge2FiringAngle")]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.RECTIFIER_A,
            "HvdcType ControlType StartStop StartTime StopTime Bridge1SN ControlInput FiringAngle Bridge2SN")]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.RECTIFIER,
            "HvdcType ControlType StartStop Command DeltaI Bridge1SN InverterLimit ArcCosine Kp Ki CutOffFreq " +
            "Bridge2SN Bridge2InverterLimit Bridge2ArcCosine Bridge2Kp Bridge2Ki Bridge2CutOffFreq")]
        [InlineData(FunctionType.CCV_CCC, ControlTypeEnum.POSITION_RECTIFIER, "HvdcType StartStop StartTime StopTime FiringAngle")]
        public void EachFunctionAndControlTypeShowsItsSettings(FunctionType function, ControlTypeEnum controlType, string visible)
        {
            Choose(function, controlType);
            // Both sides are sorted, so only the set of rows is compared. CCV_CCC shows no
            // ControlType row, and W_RECTIFIER in RECTIFIER_A shows no bridge 2 angle.
            Assert.Equal(visible.Split(' ').OrderBy(n => n), GridRows().OrderBy(n => n));
        }

        [Fact]
        public void CategoriesComeFunctionSelectionFirstThenFunctionSettingsThenBridges()
        {
            // The categories are sorted in ordinal order with their leading characters still on,
            // then trimmed. That order must come out as Function Selection, Function Settings,
            // Bridge 1, Bridge 2.
            Choose(FunctionType.M167_1, ControlTypeEnum.RECTIFIER);
            string[] categories = app.Ui(() => TypeDescriptor.GetProperties(app.Settings).Cast<PropertyDescriptor>()
                .Select(d => d.Category).Distinct().OrderBy(c => c, StringComparer.Ordinal).Select(c => c.Trim()).ToArray());
            Assert.Equal(new[] { "Function Selection", "Function Settings", "Bridge 1", "Bridge 2" }, categories);
            // In RECTIFIER the one command moves to the function settings under the rectifier's name.
            app.Ui(() => Assert.Equal("Rectifier current command (A)", app.Settings["Command"].DisplayName));
            app.Ui(() => Assert.Equal("Function Settings", app.Settings["Command"].Category));
        }

        [Theory]
        [InlineData(ControlTypeEnum.RECTIFIER, "unit 0: SetThyristorCommand(37.5)", "unit 1: SetThyristorCommand(36.25)")]
        [InlineData(ControlTypeEnum.INVERTER, "unit 0: SetThyristorCommand(36.25)", "unit 1: SetThyristorCommand(37.5)")]
        [InlineData(ControlTypeEnum.POSITION_RECTIFIER, "unit 0: SetThyristorCommand(37.5)", null)]
        public void M167CommandIsScaledToPercentPerControlType(ControlTypeEnum controlType, string main, string dual)
        {
            // The command is sent in percent, 1.5 becoming 37.5 (×25) for the commanded bridge.
            // The other bridge gets (1.5 - 0.05) × 25 = 36.25. RECTIFIER commands bridge 1 and
            // INVERTER commands bridge 2; in POSITION_RECTIFIER the dual unit gets no command.
            Choose(FunctionType.M167_1, controlType);
            app.Ui(() => app.Settings["DeltaI"].Value = 0.05f);
            // The SCADA command box echoes the value back once, so a command may be sent twice.
            var dualCalls = app.CallsDuring(app.Dual, () =>
                Assert.Equal(main, app.CallsDuring(app.Main, () => app.Settings["Command"].Value = 1.5f).Where(c => c.Contains("Command(")).Distinct().Single()));
            // SingleOrDefault gives null when the dual unit received no command, which matches the
            // POSITION_RECTIFIER case.
            Assert.Equal(dual, dualCalls.Where(c => c.Contains("Command(")).Distinct().SingleOrDefault());
        }

        [Fact]
        public void OutsideM167TheCommandIsSentAsIs()
        {
            Choose(FunctionType.W_RECTIFIER);
            // Outside M167_1 no percent scaling applies, so 1.5 goes out as 1.5.
            Assert.Contains("unit 0: SetThyristorCommand(1.5)", app.CallsDuring(app.Main, () => app.Settings["Command"].Value = 1.5f));
        }

        [Theory]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.RECTIFIER_A, 30f)]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.RECTIFIER_I, 150f)]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.POSITION_RECTIFIER, 180f)]
        [InlineData(FunctionType.CCV_CCC, ControlTypeEnum.POSITION_RECTIFIER, 30f)]
        public void Bridge2FollowsTheBridge1AngleByTheMirrorRule(FunctionType function, ControlTypeEnum controlType, float bridge2)
        {
            // With bridge 1 at 30°, bridge 2 is expected at 30 for RECTIFIER_A and CCV_CCC, at 150
            // for RECTIFIER_I and at 180 for POSITION_RECTIFIER. The expected value must appear
            // both in the setting and on the dual unit.
            Choose(function, controlType);
            app.Ui(() => app.Settings["FiringAngle"].Value = 30f);
            Assert.Equal(bridge2, app.Ui(() => (float)app.Settings["Bridge2FiringAngle"].Value));
            Assert.Equal(bridge2, app.Dual.FiringAngle);
        }

        [Theory]
        [InlineData("FiringAngle", 42f, 0, "SetThyristorFiringAngle(42)")]
        [InlineData("StartTime", 3f, 1, "SetThyristorStartTime(3)")]
        [InlineData("StopTime", 4f, 1, "SetThyristorStopTime(4)")]
        [InlineData("Q1", QState.ON, 0, "SetThyristorOutput1P(ON)")]
        [InlineData("Q2", QState.OFF, 0, "SetThyristorOutput2P(OFF)")]
        [InlineData("Q3", QState.ON, 0, "SetThyristorOutput3P(ON)")]
        [InlineData("Q4", QState.OFF, 0, "SetThyristorOutput1N(OFF)")]
        [InlineData("Q5", QState.ON, 0, "SetThyristorOutput2N(ON)")]
        [InlineData("Q6", QState.OFF, 0, "SetThyristorOutput3N(OFF)")]
        [InlineData("ControlInput", ControlInputEnum.SCADA, 0, "SetThyristorControlInput(SCADA)")]
        [InlineData("ArcCosine", ArcCosineState.OFF, 0, "SetThyristorArcCosine(OFF)")]
        [InlineData("CommandInput", CommandInputEnum.SCADA, 0, "SetThyristorCommandInput(SCADA)")]
        [InlineData("InverterLimit", 150, 0, "SetThyristorInverterLimit(150)")]
        [InlineData("CutOffFreq", 50, 0, "SetThyristorFC(50)")]
        [InlineData("Kp", 0.5f, 0, "SetThyristorKp(0.5)")]
        [InlineData("Ki", 20f, 0, "SetThyristorKi(20)")]
        [InlineData("Bridge2FiringAngle", 43f, 1, "SetThyristorFiringAngle(43)")]
        [InlineData("Bridge2Q1", QState.ON, 1, "SetThyristorOutput1P(ON)")]
        [InlineData("Bridge2Q2", QState.ON, 1, "SetThyristorOutput2P(ON)")]
        [InlineData("Bridge2Q3", QState.ON, 1, "SetThyristorOutput3P(ON)")]
        [InlineData("Bridge2Q4", QState.ON, 1, "SetThyristorOutput1N(ON)")]
        [InlineData("Bridge2Q5", QState.ON, 1, "SetThyristorOutput2N(ON)")]
        [InlineData("Bridge2Q6", QState.ON, 1, "SetThyristorOutput3N(ON)")]
        [InlineData("Bridge2ControlInput", ControlInputEnum.IDC, 1, "SetThyristorControlInput(IDC)")]
        [InlineData("Bridge2ArcCosine", ArcCosineState.OFF, 1, "SetThyristorArcCosine(OFF)")]
        [InlineData("Bridge2CommandInput", CommandInputEnum.SCADA, 1, "SetThyristorCommandInput(SCADA)")]
        [InlineData("Bridge2Command", 1f, 1, "SetThyristorCommand(25)")]
        [InlineData("Bridge2InverterLimit", 140, 1, "SetThyristorInverterLimit(140)")]
        [InlineData("Bridge2CutOffFreq", 60, 1, "SetThyristorFC(60)")]
        [InlineData("Bridge2Kp", 0.7f, 1, "SetThyristorKp(0.7)")]
        [InlineData("Bridge2Ki", 30f, 1, "SetThyristorKi(30)")]
        public void EachBridgeSettingReachesItsUnit(string setting, object value, int unit, string call)
        {
            // All cases run in M167_1, and each setting must produce its call on unit 0 or unit 1.
            // The start and stop times go to unit 1, and Bridge2Command 1 is sent as 25.
            Choose(FunctionType.M167_1);
            var calls = app.CallsDuring(app.Server.GetUnit(unit), () => app.Settings[setting].Value = value);
            Assert.Contains("unit " + unit + ": " + call, calls);
        }

        [Fact]
        public void KnobsAndGridFollowEachOther()
        {
            Choose(FunctionType.W_RECTIFIER);
            app.Ui(() =>
            {
                // A grid change moves the knob. A wheel notch of 120 moves a knob's setting by one
                // degree, up for the first knob and down for the second, and the new angles reach
                // the units.
                app.Settings["FiringAngle"].Value = 90f;
                Assert.Equal(90f, app.Form.HvdcGraphicPanel.FirstKnobButton.Value);
                AppFixture.Raise(app.Form.HvdcGraphicPanel.FirstKnobButton, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, 120));
                AppFixture.Raise(app.Form.HvdcGraphicPanel.SecondKnobButton, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120));
                Assert.Equal(91f, app.Settings["FiringAngle"].Value);
                Assert.Equal(179f, app.Settings["Bridge2FiringAngle"].Value);
            });
            Assert.Equal(91f, app.Main.FiringAngle);
            Assert.Equal(179f, app.Dual.FiringAngle);

            // In M167_1 the first knob drives the command.
            Choose(FunctionType.M167_1);
            // In M167_1, a notch down on the first knob changes Command rather than an angle. The
            // value 1.98 is compared to three decimal places because the float does not convert to
            // exactly 1.98 as a double.
            app.Ui(() => AppFixture.Raise(app.Form.HvdcGraphicPanel.FirstKnobButton, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -120)));
            Assert.Equal(1.98f, app.Ui(() => (float)app.Settings["Command"].Value), 3);
        }

        [Fact]
        public void GridRefusesAValueOutOfRangeAndTheWheelStepsTheSelectedRow()
        {
            Choose(FunctionType.W_RECTIFIER);
            app.Ui(() =>
            {
                // The value 200 is refused and the setting stays at 100; 120 is then accepted.
                app.Settings["FiringAngle"].Value = 100f;
                GridItem row = app.SelectRow("FiringAngle");
                Assert.False(AppFixture.Enter(row, "200"));
                Assert.Equal(100f, app.Settings["FiringAngle"].Value);
                Assert.True(AppFixture.Enter(row, "120"));
                Assert.Equal(120f, app.Settings["FiringAngle"].Value);
                // A wheel delta of -240 is two notches down on the settings panel, stepping the
                // selected FiringAngle row from 120 to 118.
                AppFixture.Raise(app.Form.HvdcSettingsPanel, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 5, 5, -240));
                Assert.Equal(118f, app.Settings["FiringAngle"].Value);
            });
            Assert.Equal(118f, app.Main.FiringAngle);
        }

        [Fact]
        public void ViewSettingsHidesAndShowsThePanelWithItsCheckMark()
        {
            app.Ui(() =>
            {
                // Checked is read only after app.Popup(1), so each read sees the mark as it stands
                // when menu 1 opens.
                MenuItem settingsMenu = app.MenuItem(1, 0);
                app.Popup(1);
                Assert.True(settingsMenu.Checked);
                // Clicking hides the settings panel, and a second click shows it again.
                settingsMenu.PerformClick();
                Assert.True(app.Form.HvdcSettingsPanel.IsHidden);
                Assert.False(app.Form.HvdcSettingsPanel.Visible);
                app.Popup(1);
                Assert.False(settingsMenu.Checked);
                settingsMenu.PerformClick();
                app.Popup(1);
                Assert.True(settingsMenu.Checked);
                Assert.True(app.Form.HvdcSettingsPanel.Visible);
            });
        }
    }
}
