/*
 * Shows the fixed one-pole HVDC schematic image, zoomed to fit the window, and resets the title on
 * each translation. ScadaView is only stored here; nothing in this class reads it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix.Resources.Translation;
using RaltaLia.Windows.Forms;

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Window with the schematic of the one-pole HVDC transmission. Closing it only hides it.
    /// </summary>
    public class GalroTixSchematicForm : LVForm
    {
        private LVSmoothImage pictureSchematic;

        public GalroTixSchematicForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// True while opened from the SCADA view.
        /// </summary>
        public bool ScadaView { get; set; }

        public override void OnTranslate(object sender, EventArgs e)
        {
            base.OnTranslate(sender, e);
            LVThreadSafe.SetText(this, Strings.TitleOnePoleHVDC);
        }

        private void OnClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close after hiding keeps this instance alive, so it can be shown
            // again.
            Hide();
            e.Cancel = true;
        }

        private void InitializeComponent()
        {
            pictureSchematic = new LVSmoothImage();
            SuspendLayout();
            pictureSchematic.BackColor = Color.White;
            pictureSchematic.Dock = DockStyle.Fill;
            pictureSchematic.Image = Images.One_Pole_HVDC_Schematic;
            pictureSchematic.Name = "pictureSchematic";
            pictureSchematic.SizeMode = PictureBoxSizeMode.Zoom;
            ClientSize = new Size(800, 500);
            Controls.Add(pictureSchematic);
            Name = "GalroTixSchematicForm";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = Strings.TitleOnePoleHVDC;
            FormClosing += OnClosing;
            ResumeLayout(false);
        }
    }
}
