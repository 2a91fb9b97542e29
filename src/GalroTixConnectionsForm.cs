using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Window with the front-panel (facade) connections of the chosen function, or of the SCADA
    /// view when opened from it. Closing it only hides it.
    /// </summary>
    public class GalroTixConnectionsForm : LVForm
    {
        private LVSmoothImage pictureConnections;

        public GalroTixConnectionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True when opened from the SCADA view, which has its own facade.
        /// </summary>
        public bool ScadaView { get; set; }

        public override void OnTranslate(object sender, EventArgs e)
        {
            base.OnTranslate(sender, e);
            LVThreadSafe.SetText(this, Strings.FormConnections);
        }

        /// <summary>
        /// The picture is chosen each time the window is shown, after the function and view.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            if (Visible)
            {
                GalroTixSettings settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;
                if (ScadaView)
                {
                    pictureConnections.Image = Images.One_Pole_HVDC_Scada_Facade;
                }
                else
                {
                    switch ((FunctionType)settings["HvdcType"].Value)
                    {
                        case FunctionType.W_RECTIFIER:
                            pictureConnections.Image = Images.Dual_Thyristor_Bridge_Facade;
                            break;
                        case FunctionType.M167_1:
                            pictureConnections.Image = Images.One_Pole_HVDC_Facade;
                            break;
                        case FunctionType.CCV_CCC:
                            pictureConnections.Image = Images.Twelve_Pulse_Converter_Facade;
                            break;
                    }
                }
            }
            base.OnVisibleChanged(e);
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            Hide();
            e.Cancel = true;
        }

        private void InitializeComponent()
        {
            pictureConnections = new LVSmoothImage();
            SuspendLayout();
            pictureConnections.BackColor = Color.White;
            pictureConnections.Dock = DockStyle.Fill;
            pictureConnections.Name = "pictureConnections";
            pictureConnections.SizeMode = PictureBoxSizeMode.Zoom;
            ClientSize = new Size(800, 500);
            Controls.Add(pictureConnections);
            Name = "GalroTixConnectionsForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Strings.FormConnections;
            FormClosing += OnClosing;
            ResumeLayout(false);
        }
    }
}
