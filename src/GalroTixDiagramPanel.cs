/*
 * Shows the diagram and title of the function stored in the main form's settings, with a button
 * that opens the SCADA view. UpdateDiagram picks the image, title and button visibility from
 * HvdcType and ControlType, then applies them together; OnTranslate calls it so the title follows
 * the language. A zoom factor multiplies the picture panel's client size, and FitPicture reapplies
 * it on every zoom step and every panel resize.
 */
#region Imports

using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Instruments.GalroTix.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.Windows.Forms;

#endregion

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Document panel of the normal view: the diagram and title of the chosen function, with the
    /// button that opens the SCADA view for M167_1.
    /// </summary>
    public class GalroTixDiagramPanel : DockContent
    {
        /// <summary>
        /// Each zoom step enlarges or shrinks the picture by this factor, from the fitted size (1)
        /// up to MAX_ZOOM.
        /// </summary>
        private const float ZOOM_STEP = 1.25f;
        private const float MAX_ZOOM = 4f;

        /// <summary>
        /// Kept between 1 and MAX_ZOOM: from 1, six ZoomIn calls give about 3.81 and the seventh,
        /// 4.77, is clamped to 4; zooming out from 4 gives 3.2, 2.56 and so on until a step below 1
        /// is clamped to 1.
        /// </summary>
        private float zoom = 1f;
        private Label labelTitle;
        private Panel panelPicture;
        private FlowLayoutPanel panelButtons;
        private LVSmoothImage pictureDiagram;
        private Button buttonShowScada;

        public GalroTixDiagramPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the picture and title of the function: the SCADA view is offered for M167_1 only,
        /// whose picture follows the control type (the rectifier is bridge 1 for RECTIFIER and
        /// bridge 2 for INVERTER).
        /// </summary>
        public void UpdateDiagram()
        {
            // The cast requires the app's main form to be a GalroTixModuleForm; any other form
            // type throws InvalidCastException.
            GalroTixSettings settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;
            // A HvdcType outside the three cases leaves these defaults, so the picture and title
            // are cleared and the SCADA button is hidden.
            Image diagram = null;
            string title = null;
            bool scada = false;
            switch ((FunctionType)settings["HvdcType"].Value)
            {
                case FunctionType.W_RECTIFIER:
                    diagram = Images.Dual_Thyristor_Bridge;
                    title = Strings.TitleDualThyristorBridge;
                    break;
                case FunctionType.M167_1:
                    switch ((ControlTypeEnum)settings["ControlType"].Value)
                    {
                        case ControlTypeEnum.RECTIFIER:
                            diagram = Images.One_Pole_HVDC_Linked_Rectifier_Bridge_1;
                            break;
                        case ControlTypeEnum.INVERTER:
                            diagram = Images.One_Pole_HVDC_Linked_Rectifier_Bridge_2;
                            break;
                        default:
                            diagram = Images.One_Pole_HVDC_Independent;
                            break;
                    }
                    title = Strings.TitleOnePoleHVDC;
                    scada = true;
                    break;
                case FunctionType.CCV_CCC:
                    diagram = Images.Twelve_Pulse_Converter;
                    title = Strings.TitleTwelvePulseConverter;
                    break;
            }
            // The settings are read first, and all three controls are then set inside one
            // LVThreadSafe.Run call.
            LVThreadSafe.Run(this, () =>
            {
                pictureDiagram.Image = diagram;
                labelTitle.Text = title;
                buttonShowScada.Visible = scada;
            });
        }

        public void ZoomIn()
        {
            SetZoom(Math.Min(MAX_ZOOM, zoom * ZOOM_STEP));
        }

        public void ZoomOut()
        {
            SetZoom(Math.Max(1f, zoom / ZOOM_STEP));
        }

        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            base.OnTranslate(paramSender, paramEvent);
            Type resources = typeof(Strings);
            LVThreadSafe.SetPropertyFromResKey(buttonShowScada, resources, "ShowScadaView", "Text");
            UpdateDiagram();
        }

        private void SetZoom(float value)
        {
            zoom = value;
            FitPicture();
        }

        /// <summary>
        /// At zoom 1 the picture fits the panel; a larger zoom makes it scrollable.
        /// </summary>
        private void FitPicture()
        {
            Size area = panelPicture.ClientSize;
            // Sizes are truncated to whole pixels: a 700 by 414 client area at zoom 1.25 gives 875
            // by 517, and because panelPicture scrolls, the part outside the area can be scrolled
            // to.
            pictureDiagram.Size = new Size((int)(area.Width * zoom), (int)(area.Height * zoom));
        }

        private void OnButtonShowScada(object sender, EventArgs e)
        {
            // Reaches the form through Module.ModuleForm, whereas UpdateDiagram goes through
            // MainForm.
            GalroTixModuleForm moduleForm = (GalroTixModuleForm)GalroTix.GetApp().Module.ModuleForm;
            moduleForm.ShowScada();
        }

        /// <summary>
        /// panelPicture is added first and labelTitle last, so with WinForms docking the title and
        /// the button strip take their edges and the Fill panel gets the space left between them.
        /// </summary>
        private void InitializeComponent()
        {
            labelTitle = new Label();
            panelPicture = new Panel();
            pictureDiagram = new LVSmoothImage();
            panelButtons = new FlowLayoutPanel();
            buttonShowScada = new Button();
            panelPicture.SuspendLayout();
            panelButtons.SuspendLayout();
            SuspendLayout();

            labelTitle.Dock = DockStyle.Top;
            labelTitle.BackColor = Color.White;
            labelTitle.Font = new Font("Arial Narrow", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
            labelTitle.Height = 36;
            labelTitle.Name = "labelTitle";
            labelTitle.TextAlign = ContentAlignment.MiddleCenter;

            panelPicture.AutoScroll = true;
            panelPicture.BackColor = Color.White;
            panelPicture.Dock = DockStyle.Fill;
            panelPicture.Name = "panelPicture";
            panelPicture.Controls.Add(pictureDiagram);
            panelPicture.Resize += delegate { FitPicture(); };

            pictureDiagram.Location = new Point(0, 0);
            pictureDiagram.Name = "pictureDiagram";
            pictureDiagram.SizeMode = PictureBoxSizeMode.Zoom;

            panelButtons.Dock = DockStyle.Bottom;
            panelButtons.FlowDirection = FlowDirection.RightToLeft;
            panelButtons.Height = 32;
            panelButtons.Name = "panelButtons";
            panelButtons.Controls.Add(buttonShowScada);

            buttonShowScada.AutoSize = true;
            buttonShowScada.Name = "buttonShowScada";
            buttonShowScada.Size = new Size(125, 23);
            buttonShowScada.Text = "Show SCADA View";
            buttonShowScada.Visible = false;
            buttonShowScada.Click += OnButtonShowScada;

            BackColor = Color.White;
            ClientSize = new Size(700, 450);
            Controls.Add(panelPicture);
            Controls.Add(panelButtons);
            Controls.Add(labelTitle);
            DockAreas = DockAreas.Document;
            Name = "GalroTixDiagramPanel";
            mHelpProvider.SetShowHelp(this, true);
            ShowInTaskbar = false;
            panelPicture.ResumeLayout(false);
            panelButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
