/*
 * Drives the shared application fixture through function and control-type choices, button clicks,
 * menu clicks and raised mouse events, then checks which picture, title, window and readout each
 * view shows. Pictures are compared by size: Picture reads the expected image from the Images
 * resources, and Shown reads the image a named PictureBox holds. All three test classes join the
 * "app" collection, so xUnit runs them one after another on one fixture. For that reason, each
 * test here that opens a window or the SCADA view closes it or returns to the normal view before
 * it ends.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.Instruments.GalroTix.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Settings;
using RaltaLia.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace GalroTix.Tests
{
    /// <summary>The diagram panel, the connections and schematic windows and the SCADA view.</summary>
    [Collection("app")]
    public class DiagramTests
    {
        private readonly AppFixture app;

        public DiagramTests(AppFixture app)
        {
            this.app = app;
        }

        /// <summary>
        /// Fetches the named static non-public property of Images by reflection and returns its
        /// image size. A name with no such property makes GetProperty return null, and the call
        /// then throws NullReferenceException.
        /// </summary>
        private static Size Picture(string name)
        {
            return ((Image)typeof(Images).GetProperty(name, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null, null)).Size;
        }

        /// <summary>
        /// Size of the image in the PictureBox named picture under parent, for comparison with
        /// Picture.
        /// </summary>
        private static Size Shown(Control parent, string picture)
        {
            return AppFixture.Find<PictureBox>(parent, picture).Image.Size;
        }

        private GalroTixScadaPanel Scada { get { return app.Form.ScadaPanel; } }

        /// <summary>
        /// Text of the named SCADA readout control, compared as formatted text with two decimals
        /// such as "60.00".
        /// </summary>
        private string Readout(string name)
        {
            return app.Ui(() => AppFixture.Find<Control>(Scada, name).Text);
        }

        /// <summary>
        /// Invokes the named control's OnClick by name with empty arguments instead of sending a
        /// mouse click.
        /// </summary>
        private void Click(Control parent, string button)
        {
            app.Ui(() => AppFixture.Raise(AppFixture.Find<Control>(parent, button), "OnClick", EventArgs.Empty));
        }

        [Theory]
        [InlineData(FunctionType.W_RECTIFIER, ControlTypeEnum.POSITION_RECTIFIER, "Dual_Thyristor_Bridge", "Dual Thyristor Bridge", false)]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.POSITION_RECTIFIER, "One_Pole_HVDC_Independent", "One-Pole HVDC Transmission", true)]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.RECTIFIER, "One_Pole_HVDC_Linked_Rectifier_Bridge_1", "One-Pole HVDC Transmission", true)]
        [InlineData(FunctionType.M167_1, ControlTypeEnum.INVERTER, "One_Pole_HVDC_Linked_Rectifier_Bridge_2", "One-Pole HVDC Transmission", true)]
        [InlineData(FunctionType.CCV_CCC, ControlTypeEnum.POSITION_RECTIFIER, "Twelve_Pulse_Converter", "Twelve-Pulse Converter", false)]
        public void DiagramFollowsFunctionAndControlType(FunctionType function, ControlTypeEnum controlType, string picture, string title, bool scada)
        {
            // Each case picks a function and control type. It then expects the matching diagram
            // image and title, with the SCADA button visible only in the M167_1 cases.
            app.Choose(function, controlType);
            app.Ui(() =>
            {
                Assert.Equal(Picture(picture), Shown(app.Form.DiagramPanel, "pictureDiagram"));
                Assert.Equal(title, AppFixture.Find<Label>(app.Form.DiagramPanel, "labelTitle").Text);
                Assert.Equal(scada, AppFixture.Find<Button>(app.Form.DiagramPanel, "buttonShowScada").Visible);
            });
        }

        [Fact]
        public void ZoomMenusEnlargeAndShrinkTheDiagram()
        {
            app.Ui(() =>
            {
                PictureBox picture = AppFixture.Find<PictureBox>(app.Form.DiagramPanel, "pictureDiagram");
                Size fitted = picture.Size;
                // Item 2 of menu 1 enlarges the picture. Two clicks of item 3 after a single
                // enlarge are expected to end exactly at the fitted size, not below it.
                app.MenuItem(1, 2).PerformClick();
                Assert.True(picture.Width > fitted.Width);
                app.MenuItem(1, 3).PerformClick();
                app.MenuItem(1, 3).PerformClick();
                Assert.Equal(fitted, picture.Size);
                // The enlarge item also carries the CtrlIns shortcut.
                Assert.Equal(System.Windows.Forms.Shortcut.CtrlIns, app.MenuItem(1, 2).Shortcut);
            });
        }

        [Fact]
        public void ConnectionsWindowShowsTheFacadeAndHidesOnClose()
        {
            app.Choose(FunctionType.CCV_CCC);
            // Connections opens from the graphic panel and shows the facade picture of the chosen
            // function, here CCV_CCC.
            Click(app.Form.HvdcGraphicPanel, "buttonShowConnections");
            app.Ui(() =>
            {
                Assert.True(app.Form.ConnectionsForm.Visible);
                Assert.Equal("Connections", app.Form.ConnectionsForm.Text);
                Assert.Equal(Picture("Twelve_Pulse_Converter_Facade"), Shown(app.Form.ConnectionsForm, "pictureConnections"));
                // Closing only hides the window. It stays undisposed so that the same form can be
                // shown again below.
                app.Form.ConnectionsForm.Close();
                Assert.False(app.Form.ConnectionsForm.Visible);
                Assert.False(app.Form.ConnectionsForm.IsDisposed);
            });
            // Reopening after switching to M167_1 shows that function's facade in the same form.
            app.Choose(FunctionType.M167_1);
            Click(app.Form.HvdcGraphicPanel, "buttonShowConnections");
            app.Ui(() => Assert.Equal(Picture("One_Pole_HVDC_Facade"), Shown(app.Form.ConnectionsForm, "pictureConnections")));
            // Closed again so that later tests start with the window hidden.
            app.Ui(() => app.Form.ConnectionsForm.Close());
        }

        [Fact]
        public void ScadaViewShowsLiveReadoutsAndGoesBackToNormal()
        {
            app.Choose(FunctionType.M167_1);
            // A 60 Hz network is set first, because the test later expects the main unit's base
            // frequency to be 60.
            app.Ui(() => app.Form.SetACNetwork(RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.ACNetwork.HZ_60_FULL_TRANSFORMER));
            // Angles of 60 and 120 lead to the expected power-factor readouts 0.50 and -0.50,
            // which equal cos 60° and cos 120°.
            app.Main.SetThyristorFiringAngle(60);
            app.Dual.SetThyristorFiringAngle(120);
            // Showing SCADA hides the diagram panel, sets the settings panel to auto-hide on the
            // right, loads the SCADA picture and checks item 6 of menu 1.
            Click(app.Form.DiagramPanel, "buttonShowScada");
            app.Ui(() =>
            {
                Assert.True(Scada.Visible);
                Assert.False(app.Form.DiagramPanel.Visible);
                Assert.Equal(DockState.DockRightAutoHide, app.Form.HvdcSettingsPanel.DockState);
                Assert.Equal("One-Pole HVDC Transmission", Scada.DiagramBigTitle);
                Assert.Equal(Picture("One_Pole_HVDC_Scada"), Scada.Diagram.Size);
                Assert.True(app.MenuItem(1, 6).Checked);
            });
            // The first readout checks go through AppFixture.Eventually. The remaining checks read
            // only once, after those have passed.
            Assert.True(AppFixture.Eventually(() => Readout("bridge2AlphaLabel") == "120.00" && Readout("bridge1AlphaLabel") == "60.00"));
            Assert.True(AppFixture.Eventually(() => Readout("bridge1DPFLabel") == "0.50" && Readout("bridge2DPFLabel") == "-0.50"));
            Assert.Equal("120.00", Readout("bridge1ELabel"));
            Assert.Equal("81.00", Readout("lineEdcLabel"));
            // Besides the labels, the test expects the main unit's base frequency, the dual unit's
            // samples per input and I2 as metering input 3 of the main unit.
            Assert.Equal(60, app.Main.BaseFrequency);
            Assert.Equal(2048, app.Dual.SamplesPerInput);
            Assert.Equal(new object[] { RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal.Input.I2 }, app.Main.MeteringInputs[3]);

            // Going back to normal undoes each change: the diagram is visible again, the settings
            // panel is docked right and shown, and the menu check is cleared.
            Click(Scada, "buttonShowNormal");
            app.Ui(() =>
            {
                Assert.False(Scada.Visible);
                Assert.True(app.Form.DiagramPanel.Visible);
                Assert.Equal(DockState.DockRight, app.Form.HvdcSettingsPanel.DockState);
                Assert.True(app.Form.HvdcSettingsPanel.Visible);
                Assert.False(app.MenuItem(1, 6).Checked);
            });
        }

        [Theory]
        [InlineData(ControlTypeEnum.POSITION_RECTIFIER, true, true)]
        [InlineData(ControlTypeEnum.RECTIFIER, true, false)]
        [InlineData(ControlTypeEnum.INVERTER, false, true)]
        public void ScadaCommandBoxesFollowTheControlType(ControlTypeEnum controlType, bool bridge1, bool bridge2)
        {
            // Each control type shows only the command boxes of the bridges it commands: bridge 1
            // for RECTIFIER, bridge 2 for INVERTER, both for POSITION_RECTIFIER.
            app.Choose(FunctionType.M167_1, controlType);
            app.Ui(() =>
            {
                app.Form.ShowScada();
                NumericUpDown box1 = AppFixture.Find<NumericUpDown>(Scada, "bridge1CmdUpDown");
                NumericUpDown box2 = AppFixture.Find<NumericUpDown>(Scada, "bridge2CmdUpDown");
                Assert.Equal(bridge1, box1.Visible);
                Assert.Equal(bridge2, box2.Visible);
                (bridge1 ? box1 : box2).Value = 1.5m;
                // Whichever bridge the visible box belongs to, writing 1.5 into it lands in the
                // single Command setting.
                Assert.Equal(1.5f, app.Settings["Command"].Value);
                // The start/stop check box maps to StartStop. It is unchecked again and the normal
                // view restored so that the shared fixture is left stopped.
                AppFixture.Find<CheckBox>(Scada, "checkBoxStartStop").Checked = true;
                Assert.Equal(StartStopStatus.START, app.Settings["StartStop"].Value);
                AppFixture.Find<CheckBox>(Scada, "checkBoxStartStop").Checked = false;
                app.Form.ShowNormal();
            });
        }

        [Fact]
        public void ScadaPictureZoomsAndPansWithinItsLimitsAndTheReadoutsFollow()
        {
            app.Choose(FunctionType.M167_1);
            app.Ui(() =>
            {
                app.Form.ShowScada();
                PictureBox picture = AppFixture.Find<PictureBox>(Scada, "pictureDiagram");
                Control readout = AppFixture.Find<Control>(Scada, "bridge2ELabel");
                // Expected fitted bounds: the SCADA panel size less fixed margins.
                Rectangle fitted = new Rectangle(12, 33, Scada.Width - 40, Scada.Height - 96);
                // A wheel turn down (-240) at the fitted size changes nothing, because the picture
                // does not shrink below fitted.
                AppFixture.Raise(Scada, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 200, 200, -240));
                Assert.Equal(fitted, picture.Bounds);

                // A wheel turn up of 480 with the pointer at the picture's top-left corner grows
                // width and height by 480 and keeps that corner at (12, 33).
                AppFixture.Raise(Scada, "OnMouseWheel", new MouseEventArgs(MouseButtons.None, 0, 12, 33, 480));
                Assert.Equal(new Rectangle(12, 33, fitted.Width + 480, fitted.Height + 480), picture.Bounds);
                int readoutLeft = readout.Left;

                // Dragging from (300, 300) to (200, 250) moves by (-100, -50). The picture
                // therefore goes from (12, 33) to (-88, -17), and the readout label shifts left by
                // the same 100.
                AppFixture.Raise(picture, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, 300, 0));
                AppFixture.Raise(picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 200, 250, 0));
                Assert.Equal(new Point(-88, -17), picture.Location);
                Assert.Equal(readoutLeft - 100, readout.Left);

                // A drag that would push the picture right and down past its start stops at (12,
                // 33). A drag far the other way stops where its right and bottom edges reach the
                // panel width less 28 and the panel height less 63.
                AppFixture.Raise(picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 900, 900, 0));
                Assert.Equal(new Point(12, 33), picture.Location);
                AppFixture.Raise(picture, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, -2000, -2000, 0));
                Assert.Equal(new Point(Scada.Width - 28 - picture.Width, Scada.Height - 63 - picture.Height), picture.Location);
                app.Form.ShowNormal();
            });
        }

        [Fact]
        public void FromTheScadaViewConnectionsShowItsFacadeAndTheSchematicOpens()
        {
            app.Choose(FunctionType.M167_1);
            // From the SCADA view, Connections opens in SCADA mode with the SCADA facade, and
            // Schematic opens its own window.
            app.Ui(() => app.Form.ShowScada());
            Click(Scada, "buttonShowConnections");
            Click(Scada, "buttonShowSchematic");
            app.Ui(() =>
            {
                Assert.True(app.Form.ConnectionsForm.ScadaView);
                Assert.Equal(Picture("One_Pole_HVDC_Scada_Facade"), Shown(app.Form.ConnectionsForm, "pictureConnections"));
                Assert.True(app.Form.SchematicForm.Visible);
                Assert.Equal(Picture("One_Pole_HVDC_Schematic"), Shown(app.Form.SchematicForm, "pictureSchematic"));
                // Closing only hides the schematic, so a later click on the same button shows it
                // again.
                app.Form.SchematicForm.Close();
                Assert.False(app.Form.SchematicForm.Visible);
                app.Form.ConnectionsForm.Close();
            });
            Click(Scada, "buttonShowSchematic");
            app.Ui(() => Assert.True(app.Form.SchematicForm.Visible));
            // Returning to normal clears the schematic's SCADA mode while the schematic is still
            // open.
            Click(Scada, "buttonShowNormal");
            app.Ui(() =>
            {
                Assert.False(app.Form.SchematicForm.ScadaView);
                app.Form.SchematicForm.Close();
            });
        }
    }
}
