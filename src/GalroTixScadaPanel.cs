/*
 * Shows a zoomable, draggable HVDC diagram bitmap with live readouts and two command boxes laid
 * over it, as a dockable document panel. OnLoad subscribes to four entries of the main form's
 * SettingsHvdc, and OnSettingsChanged copies their values into the command boxes and the
 * start/stop toggle. The boxes and the toggle write user edits back into the same settings. Other
 * code pushes readings in through SetMeterDataScada and SetMeterData. Resize, wheel and drag
 * events all pass new picture-box bounds through ValidateImagePosition and then call
 * RelocateObjects, so the readouts follow the drawn image.
 */
namespace RaltaLia.Instruments.GalroTix
{
    using RaltaLia;
    using RaltaLia.Instruments.GalroTix.Resources.Translation;
    using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
    using RaltaLia.Settings;
    using RaltaLia.Windows.Forms;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using WeifenLuo.WinFormsUI.Docking;

    /// <summary>
    /// The readouts are separate controls on top of the picture box, so Zoom mode does not move or
    /// scale them. RelocateObjects has to run after every change to the box bounds, or they drift
    /// off the parts of the diagram they belong to.
    /// </summary>
    public class GalroTixScadaPanel : DockContent
    {
        private Button buttonShowNormal;
        /// <summary>
        /// Pixel size of the diagram bitmap. Its 2162:1200 aspect ratio (about 1.80) decides
        /// whether the picture fills by width or by height; RelocateObjects scales the readouts
        /// by them.
        /// </summary>
        private double imageW = 2162.0;
        private double imageH = 1200.0;
        /// <summary>
        /// Uses Zoom size mode and all four anchors. Once zoomed, ValidateImagePosition can make it
        /// larger than the visible area, with a negative Left or Top.
        /// </summary>
        private LVSmoothImage pictureDiagram;
        private Label labelBigTitle;
        private LVLabel bridge2AlphaLabel;
        private LVLabel bridge1AlphaLabel;
        /// <summary>
        /// Both command boxes run from 0 to 2 in 0.02 steps with two decimals, per
        /// InitializeComponent. Assigning a Value outside that range throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown bridge2CmdUpDown;
        private NumericUpDown bridge1CmdUpDown;
        private LVLabel bridge2DPFLabel;
        private LVLabel bridge2QLabel;
        private LVLabel bridge2PLabel;
        private LVLabel bridge2ILabel;
        private LVLabel bridge2ELabel;
        private LVLabel linePdcLabel;
        private LVLabel lineIdcLabel;
        private LVLabel lineEdcLabel;
        private LVLabel bridge1DPFLabel;
        private LVLabel bridge1QLabel;
        private LVLabel bridge1PLabel;
        private LVLabel bridge1ILabel;
        private LVLabel bridge1ELabel;
        /// <summary>
        /// Press point in picture-box coordinates, because the MouseDown handler is wired to
        /// pictureDiagram. OnMouseMove measures the drag from it.
        /// </summary>
        private int mouseDownX;
        private Button buttonShowSchematic;
        private Button buttonShowConnections;
        private int mouseDownY;
        private LVCheckBox checkBoxStartStop;

        public GalroTixScadaPanel()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Setting this replaces the bitmap drawn under the readouts. RelocateObjects assumes its
        /// shape from imageW and imageH, not from this image.
        /// </summary>
        public Image Diagram
        {
            get => 
                ((PictureBox) this.pictureDiagram).Image;
            set
            {
                ((PictureBox) this.pictureDiagram).Image = value;
            }
        }

        /// <summary>
        /// Exposes the button instance itself, so outside code can change it or hook its events.
        /// </summary>
        public Button ShowNormalButton =>
            this.buttonShowNormal;

        /// <summary>
        /// UpdateDiagram sets this through its name as a string, "DiagramBigTitle". Renaming the
        /// property breaks that path silently.
        /// </summary>
        public string DiagramBigTitle
        {
            get => 
                this.labelBigTitle.Text;
            set
            {
                LVThreadSafe.SetText(this.labelBigTitle, value);
            }
        }

        /// <summary>
        /// Chooses the bitmap and title for the configured HVDC type. Only M167_1 is handled;
        /// any other type leaves the current diagram and title unchanged. Does nothing when there
        /// is no running app.
        /// </summary>
        public void UpdateDiagram()
        {
            // GetApp is called again on the next line. The null check only covers this method, and
            // the other handlers cast its MainForm without a check.
            if (GalroTix.GetApp() != null)
            {
                GalroTixSettings settings = ((GalroTixModuleForm) GalroTix.GetApp().MainForm).SettingsHvdc;
                Type resources = typeof(Strings);
                // The setting value is unboxed straight to FunctionType. A value of another type
                // throws InvalidCastException.
                switch (((FunctionType) settings["HvdcType"].Value))
                {
                    case FunctionType.M167_1:
                        this.Diagram = RaltaLia.Instruments.GalroTix.Resources.Translation.Images.One_Pole_HVDC_Scada;
                        LVThreadSafe.SetPropertyFromResKey(this, resources, "TitleOnePoleHVDC", "DiagramBigTitle");
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Refreshes the diagram and title first, then the captions of the toggle and the three
        /// view buttons, each looked up by resource key in Strings. Only after that does it hand
        /// the event to the base class.
        /// </summary>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {
            Type resources = typeof(Strings);
            this.UpdateDiagram();
            LVThreadSafe.SetPropertyFromResKey(this.checkBoxStartStop, resources, "StartStop", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.buttonShowConnections, resources, "ShowConnections", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.buttonShowSchematic, resources, "ShowSchematic", "Text");
            LVThreadSafe.SetPropertyFromResKey(this.buttonShowNormal, resources, "ShowNormalView", "Text");
            base.OnTranslate(paramSender, paramEvent);
        }

        /// <summary>
        /// Index 0 is skipped on both paths. The bridge 1 path reads indices 1 to 8, so it needs at
        /// least 9 elements; the bridge 2 path needs 6. A shorter array throws
        /// IndexOutOfRangeException after some labels have already changed. The three line readouts
        /// change only on bridge 1 calls. Each value is shown with two decimals in the current
        /// culture, so 3.14159 appears as "3.14".
        /// </summary>
        public void SetMeterDataScada(float[] data, bool bridge1)
        {
            if (bridge1)
            {
                this.bridge1ELabel.Text = data[1].ToString("0.00");
                this.bridge1ILabel.Text = data[2].ToString("0.00");
                this.bridge1PLabel.Text = data[3].ToString("0.00");
                this.bridge1QLabel.Text = data[4].ToString("0.00");
                this.bridge1DPFLabel.Text = data[5].ToString("0.00");
                this.lineEdcLabel.Text = data[6].ToString("0.00");
                this.lineIdcLabel.Text = data[7].ToString("0.00");
                this.linePdcLabel.Text = data[8].ToString("0.00");
            }
            else
            {
                this.bridge2ELabel.Text = data[1].ToString("0.00");
                this.bridge2ILabel.Text = data[2].ToString("0.00");
                this.bridge2PLabel.Text = data[3].ToString("0.00");
                this.bridge2QLabel.Text = data[4].ToString("0.00");
                this.bridge2DPFLabel.Text = data[5].ToString("0.00");
            }
        }

        /// <summary>
        /// Reads only data[0] and scales 0–4095 linearly onto 0–180. For example, 2048 gives 2048 /
        /// 4095 × 180 = 90.02, shown as "90.02". Inputs outside that range are not clamped.
        /// </summary>
        public void SetMeterData(float[] data, bool bridge1)
        {
            if (bridge1)
            {
                this.bridge1AlphaLabel.Text = ((data[0] / 4095f) * 180f).ToString("0.00");
            }
            else
            {
                this.bridge2AlphaLabel.Text = ((data[0] / 4095f) * 180f).ToString("0.00");
            }
        }

        /// <summary>
        /// Builds the controls at design positions on a 1017×650 client area. RelocateObjects
        /// overwrites the readout and command-box positions and sizes once resize or mouse events
        /// occur. Both command boxes start at 1.00. Mouse down and move are wired to the picture
        /// box, while wheel, resize and load are wired to the panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.pictureDiagram = new LVSmoothImage();
            this.buttonShowNormal = new Button();
            this.labelBigTitle = new Label();
            this.bridge2AlphaLabel = new LVLabel();
            this.bridge1AlphaLabel = new LVLabel();
            this.bridge2CmdUpDown = new NumericUpDown();
            this.bridge1CmdUpDown = new NumericUpDown();
            this.bridge2DPFLabel = new LVLabel();
            this.bridge2QLabel = new LVLabel();
            this.bridge2PLabel = new LVLabel();
            this.bridge2ILabel = new LVLabel();
            this.bridge2ELabel = new LVLabel();
            this.linePdcLabel = new LVLabel();
            this.lineIdcLabel = new LVLabel();
            this.lineEdcLabel = new LVLabel();
            this.bridge1DPFLabel = new LVLabel();
            this.bridge1QLabel = new LVLabel();
            this.bridge1PLabel = new LVLabel();
            this.bridge1ILabel = new LVLabel();
            this.bridge1ELabel = new LVLabel();
            this.buttonShowSchematic = new Button();
            this.buttonShowConnections = new Button();
            this.checkBoxStartStop = new LVCheckBox();
            ((ISupportInitialize) this.pictureDiagram).BeginInit();
            ((ISupportInitialize) this.bridge2CmdUpDown).BeginInit();
            ((ISupportInitialize) this.bridge1CmdUpDown).BeginInit();
            base.SuspendLayout();
            this.pictureDiagram.Anchor = AnchorStyles.Bottom | AnchorStyles.Right | AnchorStyles.Left | AnchorStyles.Top;
            this.pictureDiagram.InitialImage = null;
            this.pictureDiagram.Location = new Point(12, 33);
            this.pictureDiagram.Name = "pictureDiagram";
            this.pictureDiagram.Size = new Size(874, 509);
            this.pictureDiagram.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureDiagram.TabIndex = 0;
            this.pictureDiagram.TabStop = false;
            this.pictureDiagram.MouseDown += new MouseEventHandler(this.OnMouseDown);
            this.pictureDiagram.MouseMove += new MouseEventHandler(this.OnMouseMove);
            this.buttonShowNormal.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonShowNormal.AutoSize = true;
            this.buttonShowNormal.Location = new Point(880, 615);
            this.buttonShowNormal.Name = "buttonShowNormal";
            this.buttonShowNormal.Size = new Size(125, 23);
            this.buttonShowNormal.TabIndex = 1;
            this.buttonShowNormal.Text = "Show Normal";
            this.buttonShowNormal.UseVisualStyleBackColor = true;
            this.buttonShowNormal.Click += new EventHandler(this.OnButtonShowNormal);
            this.labelBigTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right | AnchorStyles.Left;
            this.labelBigTitle.BackColor = Color.White;
            this.labelBigTitle.Font = new Font("Arial Narrow", 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.labelBigTitle.Location = new Point(4, 0);
            this.labelBigTitle.Name = "labelBigTitle";
            this.labelBigTitle.Size = new Size(1008, 30);
            this.labelBigTitle.TabIndex = 5;
            this.labelBigTitle.Text = "TITLE\r\n2nd LINE";
            this.labelBigTitle.TextAlign = ContentAlignment.TopCenter;
            this.bridge2AlphaLabel.AllowDrop = true;
            this.bridge2AlphaLabel.BackColor = Color.Green;
            this.bridge2AlphaLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2AlphaLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2AlphaLabel.ForeColor = Color.Lime;
            this.bridge2AlphaLabel.Location = new Point(633, 308);
            this.bridge2AlphaLabel.Name = "bridge2AlphaLabel";
            this.bridge2AlphaLabel.Size = new Size(60, 19);
            this.bridge2AlphaLabel.TabIndex = 135;
            this.bridge2AlphaLabel.Text = "0.0";
            this.bridge2AlphaLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1AlphaLabel.AllowDrop = true;
            this.bridge1AlphaLabel.BackColor = Color.Green;
            this.bridge1AlphaLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1AlphaLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1AlphaLabel.ForeColor = Color.Lime;
            this.bridge1AlphaLabel.Location = new Point(339, 308);
            this.bridge1AlphaLabel.Name = "bridge1AlphaLabel";
            this.bridge1AlphaLabel.Size = new Size(60, 19);
            this.bridge1AlphaLabel.TabIndex = 134;
            this.bridge1AlphaLabel.Text = "0.0";
            this.bridge1AlphaLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge2CmdUpDown.DecimalPlaces = 2;
            this.bridge2CmdUpDown.Increment = new decimal(new int[] { 2, 0, 0, 131072 });
            this.bridge2CmdUpDown.Location = new Point(633, 364);
            this.bridge2CmdUpDown.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.bridge2CmdUpDown.Name = "bridge2CmdUpDown";
            this.bridge2CmdUpDown.Size = new Size(56, 20);
            this.bridge2CmdUpDown.TabIndex = 133;
            this.bridge2CmdUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.bridge2CmdUpDown.ValueChanged += new EventHandler(this.OnBridge2CurrentCmdChanged);
            this.bridge1CmdUpDown.DecimalPlaces = 2;
            this.bridge1CmdUpDown.Increment = new decimal(new int[] { 2, 0, 0, 131072 });
            this.bridge1CmdUpDown.Location = new Point(340, 364);
            this.bridge1CmdUpDown.Maximum = new decimal(new int[] { 2, 0, 0, 0 });
            this.bridge1CmdUpDown.Name = "bridge1CmdUpDown";
            this.bridge1CmdUpDown.Size = new Size(56, 20);
            this.bridge1CmdUpDown.TabIndex = 132;
            this.bridge1CmdUpDown.Value = new decimal(new int[] { 100, 0, 0, 131072 });
            this.bridge1CmdUpDown.ValueChanged += new EventHandler(this.OnBridge1CurrentCmdChanged);
            this.bridge2DPFLabel.AllowDrop = true;
            this.bridge2DPFLabel.BackColor = Color.Green;
            this.bridge2DPFLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2DPFLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2DPFLabel.ForeColor = Color.Lime;
            this.bridge2DPFLabel.Location = new Point(792, 500);
            this.bridge2DPFLabel.Name = "bridge2DPFLabel";
            this.bridge2DPFLabel.Size = new Size(60, 19);
            this.bridge2DPFLabel.TabIndex = 131;
            this.bridge2DPFLabel.Text = "0.0";
            this.bridge2DPFLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge2QLabel.AllowDrop = true;
            this.bridge2QLabel.BackColor = Color.Green;
            this.bridge2QLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2QLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2QLabel.ForeColor = Color.Lime;
            this.bridge2QLabel.Location = new Point(792, 467);
            this.bridge2QLabel.Name = "bridge2QLabel";
            this.bridge2QLabel.Size = new Size(60, 19);
            this.bridge2QLabel.TabIndex = 130;
            this.bridge2QLabel.Text = "0.0";
            this.bridge2QLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge2PLabel.AllowDrop = true;
            this.bridge2PLabel.BackColor = Color.Green;
            this.bridge2PLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2PLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2PLabel.ForeColor = Color.Lime;
            this.bridge2PLabel.Location = new Point(792, 436);
            this.bridge2PLabel.Name = "bridge2PLabel";
            this.bridge2PLabel.Size = new Size(60, 19);
            this.bridge2PLabel.TabIndex = 129;
            this.bridge2PLabel.Text = "0.0";
            this.bridge2PLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge2ILabel.AllowDrop = true;
            this.bridge2ILabel.BackColor = Color.Green;
            this.bridge2ILabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2ILabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2ILabel.ForeColor = Color.Lime;
            this.bridge2ILabel.Location = new Point(792, 404);
            this.bridge2ILabel.Name = "bridge2ILabel";
            this.bridge2ILabel.Size = new Size(60, 19);
            this.bridge2ILabel.TabIndex = 128;
            this.bridge2ILabel.Text = "0.0";
            this.bridge2ILabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge2ELabel.AllowDrop = true;
            this.bridge2ELabel.BackColor = Color.Green;
            this.bridge2ELabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge2ELabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge2ELabel.ForeColor = Color.Lime;
            this.bridge2ELabel.Location = new Point(792, 372);
            this.bridge2ELabel.Name = "bridge2ELabel";
            this.bridge2ELabel.Size = new Size(60, 19);
            this.bridge2ELabel.TabIndex = 127;
            this.bridge2ELabel.Text = "0.0";
            this.bridge2ELabel.TextAlign = ContentAlignment.MiddleCenter;
            this.linePdcLabel.AllowDrop = true;
            this.linePdcLabel.BackColor = Color.Green;
            this.linePdcLabel.BorderStyle = BorderStyle.Fixed3D;
            this.linePdcLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.linePdcLabel.ForeColor = Color.Lime;
            this.linePdcLabel.Location = new Point(483, 278);
            this.linePdcLabel.Name = "linePdcLabel";
            this.linePdcLabel.Size = new Size(60, 19);
            this.linePdcLabel.TabIndex = 126;
            this.linePdcLabel.Text = "0.0";
            this.linePdcLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.lineIdcLabel.AllowDrop = true;
            this.lineIdcLabel.BackColor = Color.Green;
            this.lineIdcLabel.BorderStyle = BorderStyle.Fixed3D;
            this.lineIdcLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lineIdcLabel.ForeColor = Color.Lime;
            this.lineIdcLabel.Location = new Point(483, 245);
            this.lineIdcLabel.Name = "lineIdcLabel";
            this.lineIdcLabel.Size = new Size(60, 19);
            this.lineIdcLabel.TabIndex = 125;
            this.lineIdcLabel.Text = "0.0";
            this.lineIdcLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.lineEdcLabel.AllowDrop = true;
            this.lineEdcLabel.BackColor = Color.Green;
            this.lineEdcLabel.BorderStyle = BorderStyle.Fixed3D;
            this.lineEdcLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lineEdcLabel.ForeColor = Color.Lime;
            this.lineEdcLabel.Location = new Point(483, 215);
            this.lineEdcLabel.Name = "lineEdcLabel";
            this.lineEdcLabel.Size = new Size(60, 19);
            this.lineEdcLabel.TabIndex = 124;
            this.lineEdcLabel.Text = "0.0";
            this.lineEdcLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1DPFLabel.AllowDrop = true;
            this.bridge1DPFLabel.BackColor = Color.Green;
            this.bridge1DPFLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1DPFLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1DPFLabel.ForeColor = Color.Lime;
            this.bridge1DPFLabel.Location = new Point(191, 500);
            this.bridge1DPFLabel.Name = "bridge1DPFLabel";
            this.bridge1DPFLabel.Size = new Size(60, 19);
            this.bridge1DPFLabel.TabIndex = 123;
            this.bridge1DPFLabel.Text = "0.0";
            this.bridge1DPFLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1QLabel.AllowDrop = true;
            this.bridge1QLabel.BackColor = Color.Green;
            this.bridge1QLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1QLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1QLabel.ForeColor = Color.Lime;
            this.bridge1QLabel.Location = new Point(191, 467);
            this.bridge1QLabel.Name = "bridge1QLabel";
            this.bridge1QLabel.Size = new Size(60, 19);
            this.bridge1QLabel.TabIndex = 122;
            this.bridge1QLabel.Text = "0.0";
            this.bridge1QLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1PLabel.AllowDrop = true;
            this.bridge1PLabel.BackColor = Color.Green;
            this.bridge1PLabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1PLabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1PLabel.ForeColor = Color.Lime;
            this.bridge1PLabel.Location = new Point(191, 436);
            this.bridge1PLabel.Name = "bridge1PLabel";
            this.bridge1PLabel.Size = new Size(60, 19);
            this.bridge1PLabel.TabIndex = 121;
            this.bridge1PLabel.Text = "0.0";
            this.bridge1PLabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1ILabel.AllowDrop = true;
            this.bridge1ILabel.BackColor = Color.Green;
            this.bridge1ILabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1ILabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1ILabel.ForeColor = Color.Lime;
            this.bridge1ILabel.Location = new Point(191, 404);
            this.bridge1ILabel.Name = "bridge1ILabel";
            this.bridge1ILabel.Size = new Size(60, 19);
            this.bridge1ILabel.TabIndex = 120;
            this.bridge1ILabel.Text = "0.0";
            this.bridge1ILabel.TextAlign = ContentAlignment.MiddleCenter;
            this.bridge1ELabel.AllowDrop = true;
            this.bridge1ELabel.BackColor = Color.Green;
            this.bridge1ELabel.BorderStyle = BorderStyle.Fixed3D;
            this.bridge1ELabel.Font = new Font("LcdD", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bridge1ELabel.ForeColor = Color.Lime;
            this.bridge1ELabel.Location = new Point(191, 372);
            this.bridge1ELabel.Name = "bridge1ELabel";
            this.bridge1ELabel.Size = new Size(60, 19);
            this.bridge1ELabel.TabIndex = 119;
            this.bridge1ELabel.Text = "0.0";
            this.bridge1ELabel.TextAlign = ContentAlignment.MiddleCenter;
            this.buttonShowSchematic.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonShowSchematic.AutoSize = true;
            this.buttonShowSchematic.Location = new Point(749, 615);
            this.buttonShowSchematic.Name = "buttonShowSchematic";
            this.buttonShowSchematic.Size = new Size(125, 23);
            this.buttonShowSchematic.TabIndex = 136;
            this.buttonShowSchematic.Text = "Show Schematic";
            this.buttonShowSchematic.UseVisualStyleBackColor = true;
            this.buttonShowSchematic.Click += new EventHandler(this.OnButtonShowSchematic);
            this.buttonShowConnections.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonShowConnections.AutoSize = true;
            this.buttonShowConnections.Location = new Point(618, 615);
            this.buttonShowConnections.Name = "buttonShowConnections";
            this.buttonShowConnections.Size = new Size(125, 23);
            this.buttonShowConnections.TabIndex = 137;
            this.buttonShowConnections.Text = "Show Connections";
            this.buttonShowConnections.UseVisualStyleBackColor = true;
            this.buttonShowConnections.Click += new EventHandler(this.OnButtonShowConnections);
            this.checkBoxStartStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBoxStartStop.Appearance = Appearance.Button;
            this.checkBoxStartStop.Location = new Point(12, 615);
            this.checkBoxStartStop.Name = "checkBoxStartStop";
            this.checkBoxStartStop.Size = new Size(125, 23);
            this.checkBoxStartStop.TabIndex = 159;
            this.checkBoxStartStop.Text = "Start/Stop";
            this.checkBoxStartStop.TextAlign = ContentAlignment.MiddleCenter;
            this.checkBoxStartStop.UseVisualStyleBackColor = true;
            this.checkBoxStartStop.CheckedChanged += new EventHandler(this.OnCheckBoxStartStopChanged);
            this.BackColor = Color.White;
            base.ClientSize = new Size(1017, 650);
            base.ControlBox = false;
            base.Controls.Add(this.checkBoxStartStop);
            base.Controls.Add(this.buttonShowConnections);
            base.Controls.Add(this.buttonShowSchematic);
            base.Controls.Add(this.labelBigTitle);
            base.Controls.Add(this.buttonShowNormal);
            base.Controls.Add(this.bridge2AlphaLabel);
            base.Controls.Add(this.bridge1AlphaLabel);
            base.Controls.Add(this.bridge2CmdUpDown);
            base.Controls.Add(this.bridge1CmdUpDown);
            base.Controls.Add(this.bridge2DPFLabel);
            base.Controls.Add(this.bridge2QLabel);
            base.Controls.Add(this.bridge2PLabel);
            base.Controls.Add(this.bridge2ILabel);
            base.Controls.Add(this.bridge2ELabel);
            base.Controls.Add(this.linePdcLabel);
            base.Controls.Add(this.lineIdcLabel);
            base.Controls.Add(this.lineEdcLabel);
            base.Controls.Add(this.bridge1DPFLabel);
            base.Controls.Add(this.bridge1QLabel);
            base.Controls.Add(this.bridge1PLabel);
            base.Controls.Add(this.bridge1ILabel);
            base.Controls.Add(this.bridge1ELabel);
            base.Controls.Add(this.pictureDiagram);
            base.DockAreas = DockAreas.Document;
            this.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "GalroTixScadaPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.SizeGripStyle = SizeGripStyle.Hide;
            base.Load += new EventHandler(this.OnLoad);
            base.MouseWheel += new MouseEventHandler(this.OnMouseWheel);
            base.Resize += new EventHandler(this.OnResize);
            ((ISupportInitialize) this.pictureDiagram).EndInit();
            ((ISupportInitialize) this.bridge2CmdUpDown).EndInit();
            ((ISupportInitialize) this.bridge1CmdUpDown).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Requires a running app whose MainForm is a GalroTixModuleForm, because nothing here
        /// checks for null. It also sets the initial visibility and values of the command boxes,
        /// since no change event has fired yet.
        /// </summary>
        private void OnLoad(object sender, EventArgs e)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            mainForm.SettingsHvdc["ControlType"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            mainForm.SettingsHvdc["Command"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            mainForm.SettingsHvdc["Bridge2Command"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            mainForm.SettingsHvdc["StartStop"].SettingsChanged += new SettingsHandler(this.OnSettingsChanged);
            this.UpdateCommandButton();
        }

        /// <summary>
        /// Dispatches on the setting name and ignores any other name. Assigning a box Value raises
        /// its ValueChanged handler whenever the value differs. That handler writes the value back
        /// into the setting it came from.
        /// </summary>
        private void OnSettingsChanged(object obj, SettingEventArgs args)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            string name = args.Setting.Name;
            if (name == "ControlType")
            {
                this.UpdateCommandButton();
            }
            else if (name == "Command")
            {
                // For INVERTER the main command belongs to bridge 2, which matches the swap
                // in the two command handlers.
                if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.INVERTER)
                {
                    // Convert.ToDecimal turns the boxed setting value into the box's decimal, so
                    // 1.5f becomes 1.5. A value above 2 or below 0 throws here.
                    this.bridge2CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Command"].Value);
                }
                else
                {
                    this.bridge1CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Command"].Value);
                }
            }
            else if (name == "Bridge2Command")
            {
                // For INVERTER the bridge 2 box shows the main command, so Bridge2Command
                // belongs to the bridge 1 box, as in the two command handlers.
                if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.INVERTER)
                {
                    this.bridge1CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Bridge2Command"].Value);
                }
                else
                {
                    this.bridge2CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Bridge2Command"].Value);
                }
            }
            else if (name == "StartStop")
            {
                // Checked is true only for START, and every other status unchecks it. A real
                // change raises CheckedChanged, which stores the same status back.
                this.checkBoxStartStop.Checked = ((StartStopStatus) mainForm.SettingsHvdc["StartStop"].Value) == StartStopStatus.START;
            }
        }

        /// <summary>
        /// POSITION_RECTIFIER shows both command boxes, each with its own setting. RECTIFIER shows
        /// bridge 1 alone. Every other type shows bridge 2 alone, fed from the main Command setting.
        /// </summary>
        private void UpdateCommandButton()
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.POSITION_RECTIFIER)
            {
                this.bridge1CmdUpDown.Visible = true;
                this.bridge2CmdUpDown.Visible = true;
                // Both assignments raise ValueChanged when the values differ. Under
                // POSITION_RECTIFIER the handlers then write Command and Bridge2Command back
                // unchanged.
                this.bridge1CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Command"].Value);
                this.bridge2CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Bridge2Command"].Value);
            }
            else if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.RECTIFIER)
            {
                this.bridge1CmdUpDown.Visible = true;
                this.bridge2CmdUpDown.Visible = false;
                this.bridge1CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Command"].Value);
            }
            else
            {
                this.bridge1CmdUpDown.Visible = false;
                this.bridge2CmdUpDown.Visible = true;
                this.bridge2CmdUpDown.Value = Convert.ToDecimal(mainForm.SettingsHvdc["Command"].Value);
            }
        }

        /// <summary>
        /// Writes the box value back to settings. For INVERTER bridge 1 drives Bridge2Command
        /// and bridge 2 drives Command, the reverse of every other type.
        /// </summary>
        private void OnBridge1CurrentCmdChanged(object sender, EventArgs e)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.INVERTER)
            {
                // The box's decimal is narrowed to float before it is stored, so 1.02m becomes
                // 1.02f.
                mainForm.SettingsHvdc["Bridge2Command"].Value = (float) ((NumericUpDown) sender).Value;
            }
            else
            {
                mainForm.SettingsHvdc["Command"].Value = (float) ((NumericUpDown) sender).Value;
            }
        }

        /// <summary>
        /// Mirrors the bridge 1 handler. For INVERTER this box drives Command, and for every other
        /// type it drives Bridge2Command.
        /// </summary>
        private void OnBridge2CurrentCmdChanged(object sender, EventArgs e)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            if (((ControlTypeEnum) mainForm.SettingsHvdc["ControlType"].Value) == ControlTypeEnum.INVERTER)
            {
                mainForm.SettingsHvdc["Command"].Value = (float) ((NumericUpDown) sender).Value;
            }
            else
            {
                mainForm.SettingsHvdc["Bridge2Command"].Value = (float) ((NumericUpDown) sender).Value;
            }
        }

        /// <summary>
        /// Goes through Module.ModuleForm rather than MainForm. It clears the SCADA view flag on
        /// both the connections and schematic forms before calling ShowNormal.
        /// </summary>
        private void OnButtonShowNormal(object sender, EventArgs e)
        {
            GalroTixModuleForm moduleForm = (GalroTixModuleForm) GalroTix.GetApp().Module.ModuleForm;
            moduleForm.ConnectionsForm.ScadaView = false;
            moduleForm.SchematicForm.ScadaView = false;
            moduleForm.ShowNormal();
        }

        /// <summary>
        /// Sets the flag before Show, so the schematic form can open in its SCADA view.
        /// </summary>
        private void OnButtonShowSchematic(object sender, EventArgs e)
        {
            GalroTixModuleForm moduleForm = (GalroTixModuleForm) GalroTix.GetApp().Module.ModuleForm;
            moduleForm.SchematicForm.ScadaView = true;
            moduleForm.SchematicForm.Show();
        }

        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            GalroTixModuleForm moduleForm = (GalroTixModuleForm) GalroTix.GetApp().Module.ModuleForm;
            moduleForm.ConnectionsForm.ScadaView = true;
            moduleForm.ConnectionsForm.Show();
        }

        /// <summary>
        /// Re-checks the unchanged box bounds against the new panel size. If the panel grew enough
        /// that the box no longer fills the area, ValidateImagePosition snaps it back to fill the
        /// area.
        /// </summary>
        private void OnResize(object sender, EventArgs e)
        {
            int left = this.pictureDiagram.Left;
            int width = this.pictureDiagram.Width;
            int top = this.pictureDiagram.Top;
            int height = this.pictureDiagram.Height;
            this.ValidateImagePosition(left, top, width, height);
            this.RelocateObjects();
        }

        /// <summary>
        /// Zooms around the cursor. Width and height both grow by the same e.Delta pixels, not in
        /// proportion. Example: left 12, width 1000, e.X 512 and Delta 120 give newWidth 1120; (512
        /// − 12) / 1000 × 1120 = 560, so left becomes 512 − 560 = −48, which keeps the point under
        /// the cursor fixed. The wheel handler is on the panel, so e.X is in panel coordinates.
        /// </summary>
        private void OnMouseWheel(object sender, MouseEventArgs e)
        {
            int left = this.pictureDiagram.Left;
            int width = this.pictureDiagram.Width;
            int top = this.pictureDiagram.Top;
            int height = this.pictureDiagram.Height;
            int newWidth = this.pictureDiagram.Width + e.Delta;
            int newHeight = this.pictureDiagram.Height + e.Delta;
            left = e.X - ((int) ((((float) (e.X - left)) / width) * newWidth));
            top = e.Y - ((int) ((((float) (e.Y - top)) / height) * newHeight));
            this.ValidateImagePosition(left, top, newWidth, newHeight);
            this.RelocateObjects();
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            this.mouseDownX = e.X;
            this.mouseDownY = e.Y;
        }

        /// <summary>
        /// The coordinates are relative to the picture box, which itself moves by each delta.
        /// Example: pressed at 100 and moved to 110, the box shifts right by 10, and the mouse is
        /// back at 100 relative to it, so mouseDownX stays a valid anchor. Readouts are
        /// repositioned on every move, even with no button pressed.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                int left = this.pictureDiagram.Left;
                int top = this.pictureDiagram.Top;
                left += e.X - this.mouseDownX;
                top += e.Y - this.mouseDownY;
                this.ValidateImagePosition(left, top, this.pictureDiagram.Width, this.pictureDiagram.Height);
            }
            this.RelocateObjects();
        }

        /// <summary>
        /// Maps the toggle directly to START or STOP. When OnSettingsChanged is what set Checked,
        /// this writes the same status back.
        /// </summary>
        private void OnCheckBoxStartStopChanged(object sender, EventArgs e)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm) GalroTix.GetApp().MainForm;
            if (this.checkBoxStartStop.Checked)
            {
                mainForm.SettingsHvdc["StartStop"].Value = StartStopStatus.START;
            }
            else
            {
                mainForm.SettingsHvdc["StartStop"].Value = StartStopStatus.STOP;
            }
        }

        /// <summary>
        /// The area to fill has margins of 12 left and 28 right (40 in total) and 33 top and 63
        /// bottom (96 in total). heightLimited is true when that area is wider than the image's
        /// 2162:1200 ratio. If the proposed size is smaller than the area in the limiting
        /// dimension, the box snaps back to fill the area. Otherwise it is clamped so it always
        /// covers the area.
        /// </summary>
        private void ValidateImagePosition(int l, int t, int w2, int h2)
        {
            bool heightLimited = (((double) (base.Width - 40)) / (base.Height - 96)) > (this.imageW / this.imageH);
            if (((heightLimited && (h2 < (base.Height - 96))) || (!heightLimited && (w2 < (base.Width - 40)))))
            {
                this.pictureDiagram.Height = base.Height - 96;
                this.pictureDiagram.Top = 33;
                this.pictureDiagram.Width = base.Width - 40;
                this.pictureDiagram.Left = 12;
            }
            else
            {
                this.pictureDiagram.Height = h2;
                // Example: a panel 600 high with h2 = 624 allows Top from 600 − 63 − 624 = −87 up
                // to 33. A proposed t of 50 becomes 33, and a t of −100 becomes −87.
                if (t > 33)
                {
                    this.pictureDiagram.Top = 33;
                }
                else if (t < ((base.Height - 63) - h2))
                {
                    this.pictureDiagram.Top = (base.Height - 63) - h2;
                }
                else
                {
                    this.pictureDiagram.Top = t;
                }
                this.pictureDiagram.Width = w2;
                // Same clamping horizontally. Left may not exceed 12, and the right edge may not
                // move left of Width − 28.
                if (l > 12)
                {
                    this.pictureDiagram.Left = 12;
                }
                else if (l < ((base.Width - 28) - w2))
                {
                    this.pictureDiagram.Left = (base.Width - 28) - w2;
                }
                else
                {
                    this.pictureDiagram.Left = l;
                }
            }
        }

        /// <summary>
        /// Computes the rectangle where Zoom mode actually draws the bitmap inside the box, then
        /// places every readout at a fixed fraction of that rectangle. Example: a 1120×504 box has
        /// ratio 2.22, above 1.80, so the image fills the height. Its width is 2162 × 504 / 1200 =
        /// 908, centred at (1120 − 908) / 2 = 106 from the box's left edge.
        /// </summary>
        private void RelocateObjects()
        {
            int height;
            int width;
            int top;
            int left;
            if (((((double) this.pictureDiagram.Width) / this.pictureDiagram.Height) > (this.imageW / this.imageH)))
            {
                top = this.pictureDiagram.Top;
                height = this.pictureDiagram.Height;
                width = (int) ((this.imageW * height) / this.imageH);
                left = ((this.pictureDiagram.Width - width) / 2) + this.pictureDiagram.Left;
                Trace.WriteLine("H " + this.pictureDiagram.Height.ToString() + " " + this.pictureDiagram.Width.ToString());
            }
            else
            {
                left = this.pictureDiagram.Left;
                width = this.pictureDiagram.Width;
                height = (int) ((this.imageH * width) / this.imageW);
                top = ((this.pictureDiagram.Height - height) / 2) + this.pictureDiagram.Top;
                Trace.WriteLine("W " + this.pictureDiagram.Height.ToString() + " " + this.pictureDiagram.Width.ToString());
            }
            // The fractions are of the drawn image, not the box. With a drawn height of 504,
            // bridge1ELabel sits at (int)(0.626 × 504) = 315 below its top.
            this.bridge1ELabel.Top = ((int) (0.626 * height)) + top;
            this.bridge1ILabel.Top = ((int) (0.692 * height)) + top;
            this.bridge1PLabel.Top = ((int) (0.758 * height)) + top;
            this.bridge1QLabel.Top = ((int) (0.824 * height)) + top;
            this.bridge1DPFLabel.Top = ((int) (0.89 * height)) + top;
            this.bridge2ELabel.Top = ((int) (0.626 * height)) + top;
            this.bridge2ILabel.Top = ((int) (0.692 * height)) + top;
            this.bridge2PLabel.Top = ((int) (0.758 * height)) + top;
            this.bridge2QLabel.Top = ((int) (0.824 * height)) + top;
            this.bridge2DPFLabel.Top = ((int) (0.89 * height)) + top;
            this.lineEdcLabel.Top = ((int) (0.243 * height)) + top;
            this.lineIdcLabel.Top = ((int) (0.33 * height)) + top;
            this.linePdcLabel.Top = ((int) (0.417 * height)) + top;
            this.bridge1AlphaLabel.Top = ((int) (0.46 * height)) + top;
            this.bridge1CmdUpDown.Top = ((int) (0.605 * height)) + top;
            this.bridge2AlphaLabel.Top = ((int) (0.46 * height)) + top;
            this.bridge2CmdUpDown.Top = ((int) (0.605 * height)) + top;
            this.bridge1ELabel.Left = ((int) (0.181 * width)) + left;
            this.bridge1ILabel.Left = ((int) (0.181 * width)) + left;
            this.bridge1PLabel.Left = ((int) (0.181 * width)) + left;
            this.bridge1QLabel.Left = ((int) (0.181 * width)) + left;
            this.bridge1DPFLabel.Left = ((int) (0.181 * width)) + left;
            this.bridge2ELabel.Left = ((int) (0.756 * width)) + left;
            this.bridge2ILabel.Left = ((int) (0.756 * width)) + left;
            this.bridge2PLabel.Left = ((int) (0.756 * width)) + left;
            this.bridge2QLabel.Left = ((int) (0.756 * width)) + left;
            this.bridge2DPFLabel.Left = ((int) (0.756 * width)) + left;
            this.lineEdcLabel.Left = ((int) (0.478 * width)) + left;
            this.lineIdcLabel.Left = ((int) (0.478 * width)) + left;
            this.linePdcLabel.Left = ((int) (0.478 * width)) + left;
            this.bridge1AlphaLabel.Left = ((int) (0.316 * width)) + left;
            this.bridge1CmdUpDown.Left = ((int) (0.316 * width)) + left;
            this.bridge2AlphaLabel.Left = ((int) (0.612 * width)) + left;
            this.bridge2CmdUpDown.Left = ((int) (0.612 * width)) + left;
            // Sizes map 150×50 image pixels onto the screen. At a drawn width of 908 that gives
            // (int)(908 / 2162 × 150) = 62; at a drawn height of 504 it gives 504 / 1200 × 50 =
            // 21.
            this.bridge1ELabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1ILabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1PLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1QLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1DPFLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2ELabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2ILabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2PLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2QLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2DPFLabel.Width = (int) (150.0 * (width / this.imageW));
            this.lineEdcLabel.Width = (int) (150.0 * (width / this.imageW));
            this.lineIdcLabel.Width = (int) (150.0 * (width / this.imageW));
            this.linePdcLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1AlphaLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1CmdUpDown.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2AlphaLabel.Width = (int) (150.0 * (width / this.imageW));
            this.bridge2CmdUpDown.Width = (int) (150.0 * (width / this.imageW));
            this.bridge1ELabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1ILabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1PLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1QLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1DPFLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2ELabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2ILabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2PLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2QLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2DPFLabel.Height = (int) (50.0 * (height / this.imageH));
            this.lineEdcLabel.Height = (int) (50.0 * (height / this.imageH));
            this.lineIdcLabel.Height = (int) (50.0 * (height / this.imageH));
            this.linePdcLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1AlphaLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge1CmdUpDown.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2AlphaLabel.Height = (int) (50.0 * (height / this.imageH));
            this.bridge2CmdUpDown.Height = (int) (50.0 * (height / this.imageH));
            // Font size is 0.63 of label height. Any exception here is swallowed, so those labels
            // keep their previous font; a font that was replaced is disposed. The command boxes are
            // not refitted.
            Label[] labels = { this.bridge1ELabel, this.bridge1ILabel, this.bridge1PLabel, this.bridge1QLabel, this.bridge1DPFLabel,
                this.bridge2ELabel, this.bridge2ILabel, this.bridge2PLabel, this.bridge2QLabel, this.bridge2DPFLabel,
                this.lineEdcLabel, this.lineIdcLabel, this.linePdcLabel, this.bridge1AlphaLabel, this.bridge2AlphaLabel };
            // Each new Font reads its FontFamily from the old font. The old fonts therefore stay
            // alive until after the try block and are disposed in the loop below. The new size is
            // in points while Height is in pixels, so a 21-pixel label gets 13.23 pt. A height
            // that rounds to 0 gives size 0, and the Font constructor throws ArgumentException.
            Font[] previousFonts = Array.ConvertAll(labels, label => label.Font);
            try
            {
                this.bridge1ELabel.Font = new Font(this.bridge1ELabel.Font.FontFamily, this.bridge1ELabel.Height * 0.63f);
                this.bridge1ILabel.Font = new Font(this.bridge1ILabel.Font.FontFamily, this.bridge1ILabel.Height * 0.63f);
                this.bridge1PLabel.Font = new Font(this.bridge1PLabel.Font.FontFamily, this.bridge1PLabel.Height * 0.63f);
                this.bridge1QLabel.Font = new Font(this.bridge1QLabel.Font.FontFamily, this.bridge1QLabel.Height * 0.63f);
                this.bridge1DPFLabel.Font = new Font(this.bridge1DPFLabel.Font.FontFamily, this.bridge1DPFLabel.Height * 0.63f);
                this.bridge2ELabel.Font = new Font(this.bridge2ELabel.Font.FontFamily, this.bridge2ELabel.Height * 0.63f);
                this.bridge2ILabel.Font = new Font(this.bridge2ILabel.Font.FontFamily, this.bridge2ILabel.Height * 0.63f);
                this.bridge2PLabel.Font = new Font(this.bridge2PLabel.Font.FontFamily, this.bridge2PLabel.Height * 0.63f);
                this.bridge2QLabel.Font = new Font(this.bridge2QLabel.Font.FontFamily, this.bridge2QLabel.Height * 0.63f);
                this.bridge2DPFLabel.Font = new Font(this.bridge2DPFLabel.Font.FontFamily, this.bridge2DPFLabel.Height * 0.63f);
                this.lineEdcLabel.Font = new Font(this.lineEdcLabel.Font.FontFamily, this.lineEdcLabel.Height * 0.63f);
                this.lineIdcLabel.Font = new Font(this.lineIdcLabel.Font.FontFamily, this.lineIdcLabel.Height * 0.63f);
                this.linePdcLabel.Font = new Font(this.linePdcLabel.Font.FontFamily, this.linePdcLabel.Height * 0.63f);
                this.bridge1AlphaLabel.Font = new Font(this.bridge1AlphaLabel.Font.FontFamily, this.bridge1AlphaLabel.Height * 0.63f);
                this.bridge2AlphaLabel.Font = new Font(this.bridge2AlphaLabel.Font.FontFamily, this.bridge2AlphaLabel.Height * 0.63f);
            }
            catch
            {
            }
            // Compares by reference. A label whose replacement did not happen still holds its
            // original font, which is not disposed.
            for (int i = 0; i < labels.Length; i++)
            {
                if (labels[i].Font != previousFonts[i])
                {
                    previousFonts[i].Dispose();
                }
            }
        }

        private delegate void OnSettingsChangedThreadSafe(object obj, SettingEventArgs args);
    }
}
