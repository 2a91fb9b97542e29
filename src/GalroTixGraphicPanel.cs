/*
 * A bottom-docked panel with two knobs, a start/stop toggle, two meters and a connections button,
 * all bound to the HVDC settings of the module form. OnLoad takes that form from the application's
 * main form, loads the knobs without raising events and subscribes to four settings. Knob moves
 * and start/stop clicks write into those settings, and a setting change calls UpdateMeters or
 * updates the toggle to match. SetMeterData turns raw samples into angles kept in meter1Data and
 * meter2Data, which DisplayMeter1 and DisplayMeter2 push to the meters. Every method that reads
 * moduleForm depends on OnLoad having assigned it first.
 */
#region Imports

using System;

using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using RaltaLia.Acq;

using RaltaLia.Localization;
using RaltaLia.Windows.Forms;

// LV Classes
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using System.Runtime.CompilerServices;
using RaltaLia.Settings;

#endregion

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Summary description for GalroTixGraphicPanel.
    /// </summary>
    public class GalroTixGraphicPanel : DockContent, ITranslatableContainer
    {
        #region Private data

        // ********************** LV Translation ********************** //
        private LVLanguagePropertyProvider languageProvider;
        // ************************************************************ //

        private IContainer components = null;

        // Panel Content
        private LVGroupBox firstKnobGrpBox;
        /// <summary>
        /// Its ValueChanged event is wired to OnFirstKnobButtonMovement in InitializeComponent,
        /// which writes the knob value into a setting.
        /// </summary>
        private LVKnobBtn firstKnobButton;
        /// <summary>
        /// Clicking it toggles the StartStop setting; its Checked state is then reset from that
        /// setting in OnSettingsChanged.
        /// </summary>
        private LVCheckBox buttonStartStop;
        private RaltaLia.Windows.Forms.LVLabel labelStartStop;
        private RaltaLia.Windows.Forms.LVGroupBox metersGroupBox;
        /// <summary>
        /// Public as well as exposed through Meter1; SetMeterData and UpdateMeters are the members
        /// here that write its value and setup.
        /// </summary>
        public RaltaLia.Windows.Forms.Meter meter1;
        /// <summary>
        /// Its Tag "View.ContinuousRefresh" is the command string that OnContRefreshClick forwards
        /// to the module form.
        /// </summary>
        private RaltaLia.Windows.Forms.LVCheckBox contRefreshButton;
        /// <summary>
        /// Its Tag "View.Refresh" is forwarded by OnRefreshClick, which then unchecks it again.
        /// </summary>
        private RaltaLia.Windows.Forms.LVCheckBox refreshButton;
        private System.Windows.Forms.Button buttonShowConnections;

        // Fields
        private GalroTixModuleForm moduleForm;

        #region Fields added by the new design

        /// <summary>
        /// Second knob box; UpdateKnobsAndMetersPosition moves it left or right depending on
        /// whether the first box is visible.
        /// </summary>
        private LVGroupBox secondKnobGrpBox;
        private LVKnobBtn secondKnobButton;

        // Panel Content
        public RaltaLia.Windows.Forms.Meter meter2;

        // Fields
        private float meter1Data;
        /// <summary>
        /// The last angle sent for each meter is kept here so DisplayMeter1 or DisplayMeter2 can
        /// write it again without new data.
        /// </summary>
        private float meter2Data;

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// The panel registers itself with the translation system under its own instance as the
        /// key.
        /// </summary>
        public GalroTixGraphicPanel()
        {
            // Must run before the registration below, because languageProvider is only created
            // inside InitializeComponent.
            InitializeComponent();

            // Translation management
            LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);
        }

        /// <summary>
        /// Returns the translation resource manager of the assembly that holds this panel.
        /// </summary>
        public ResourceManager GetRessMgr()
        {
            return LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
        }

        #endregion

        #region Public properties

        /// <summary>
        /// The getters below hand out the inner controls so the module form can configure them;
        /// OnLoad itself reaches the knobs this way, through moduleForm.HvdcGraphicPanel.
        /// </summary>
        public LVGroupBox FirstKnobGrpBox
        {
            get
            {
                return firstKnobGrpBox;
            }
        }

        public LVGroupBox SecondKnobGrpBox
        {
            get
            {
                return secondKnobGrpBox;
            }
        }

        /// <summary>
        /// The text setters are write-only and pass the text through the control's SetText.
        /// </summary>
        public string FirstKnobGrpBoxText
        {
            set
            {
                firstKnobGrpBox.SetText(value);
            }
        }

        public string SecondKnobGrpBoxText
        {
            set
            {
                secondKnobGrpBox.SetText(value);
            }
        }

        public LVKnobBtn FirstKnobButton
        {
            get
            {
                return firstKnobButton;
            }
        }

        public LVKnobBtn SecondKnobButton
        {
            get
            {
                return secondKnobButton;
            }
        }

        public LVCheckBox ButtonStartStop
        {
            get
            {
                return buttonStartStop;
            }
        }

        public string StartStopLabelText
        {
            set
            {
                labelStartStop.SetText(value);
            }
        }

        public LVGroupBox MetersGroupBox
        {
            get
            {
                return metersGroupBox;
            }
        }

        public RaltaLia.Windows.Forms.Meter Meter1
        {
            get
            {
                return meter1;
            }
        }

        public RaltaLia.Windows.Forms.Meter Meter2
        {
            get
            {
                return meter2;
            }
        }

        public CheckBox RefreshButton
        {
            get
            {
                return refreshButton;
            }
        }

        public CheckBox ContRefreshButton
        {
            get
            {
                return contRefreshButton;
            }
        }

        #endregion

        #region Public methods
        /// <summary>
        /// Updates the moules' data.
        /// </summary>
        public virtual void UpdateData(LVAcqData inputData)
        {
            // Do nothing
        }

        /// <summary>
        /// Scales data[0] from the 0–4095 range to 0–180 degrees: 4095 gives 180, 2048 gives about
        /// 90.02, 0 gives 0. Only the first element is read, so an empty array throws. The bridge1
        /// flag picks which meter gets the value.
        /// </summary>
        public void SetMeterData(float[] data, bool bridge1)
        {
            FunctionType functionType;
            ControlInputEnum controlInput;
            functionType = (FunctionType)moduleForm.SettingsHvdc["HvdcType"].Value;
            controlInput = (ControlInputEnum)moduleForm.SettingsHvdc["ControlInput"].Value;

            // The value is only scaled when the HvdcType setting is M167_1.
            if (functionType == FunctionType.M167_1)
            {
                if (bridge1)
                {
                    meter1Data = data[0] / 4095f * 180f;
                    DisplayMeter1();
                }
                else
                {
                    meter2Data = data[0] / 4095f * 180f;
                    DisplayMeter2();
                }
            }
            else
            {
                // Outside M167_1, meter 1 is reset to zero and meter 2 keeps its last
                // value; UpdateMeters hides both meters in this mode.
                meter1Data = 0;
                DisplayMeter1();
            }
        }
        #endregion

        #region UpdateKnobsAndMetersPosition
        /// <summary>
        /// Places the controls left to right from x = 12, adding 111 for each visible knob box.
        /// With both boxes visible the second box goes to 123, the label to 228, the button to 250
        /// and the meters to 304. With neither visible the label goes to 6, the button to 28 and
        /// the meters to 82. The first box's Left is never changed.
        /// </summary>
        public void UpdateKnobsAndMetersPosition()
        {
            int widthOfControls;
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;
            GalroTixModuleForm hvdcModuleForm = (GalroTixModuleForm)hvdcModule.ModuleForm;
            FunctionType functionType = (FunctionType)moduleForm.SettingsHvdc["HvdcType"].Value;
            widthOfControls = 12;

            if (firstKnobGrpBox.Visible == true)
                widthOfControls += 111;

            if (secondKnobGrpBox.Visible == true)
            {
                secondKnobGrpBox.Left = widthOfControls;
                widthOfControls += 111;
            }

            // The label starts 6 pixels left of the running width and the button 16 pixels right
            // of it, so the 84-wide label sits roughly centred over the 41-wide button.
            labelStartStop.Left = widthOfControls - 6;

            buttonStartStop.Left = widthOfControls + 16;

            widthOfControls += 70;
            metersGroupBox.Left = widthOfControls;
        }
        #endregion

        #region OnTranslate

        /// <summary>
        /// OnTranslate event handler.
        /// </summary>
        /// <param name="paramSender">Sender object</param>
        /// <param name="paramEvent">Event parameters</param>
        public override void OnTranslate(object paramSender, EventArgs paramEvent)
        {

            Type resTranslationType = typeof(RaltaLia.Instruments.GalroTix.Resources.Translation.Strings);


            FunctionType functionType;
            CommandInputEnum commandInput;
            ControlTypeEnum controlType;
            functionType = (FunctionType)moduleForm.SettingsHvdc["HvdcType"].Value;
            commandInput = (CommandInputEnum)moduleForm.SettingsHvdc["CommandInput"].Value;
            controlType = (ControlTypeEnum)moduleForm.SettingsHvdc["ControlType"].Value;

            // The base translation runs first, so the setting-dependent titles set below replace
            // whatever it applied.
            base.OnTranslate(paramSender, paramEvent);
            metersGroupBox.SetPropertyFromResKey(resTranslationType, "Meters", "Text", null);
            labelStartStop.SetPropertyFromResKey(resTranslationType, "StartStop", "Text", null);
            LVThreadSafe.SetPropertyFromResKey(buttonShowConnections, resTranslationType, "ShowConnections", "Text");

            // Default title. It stays in place for M167_1 when its command input is not the
            // knob.
            firstKnobGrpBox.SetPropertyFromResKey(resTranslationType, "FiringAngle", "Text", null);

            // W_RECTIFIER uses a per-bridge title for the first knob; M167_1 with knob command
            // input chooses between two command titles based on ControlType.
            if (functionType == FunctionType.W_RECTIFIER)
            {
                firstKnobGrpBox.SetPropertyFromResKey(resTranslationType, "Bridge1FiringAngle", "Text", null);
            }
            else if (functionType == FunctionType.M167_1)
            {
                if (commandInput == CommandInputEnum.KNOB)
                {
                    // With KNOB input, POSITION_RECTIFIER selects "RectifierCommand" and any other
                    // control type selects "RectifierCommandA".
                    if (controlType == ControlTypeEnum.POSITION_RECTIFIER)
                    {
                        firstKnobGrpBox.SetPropertyFromResKey(resTranslationType, "RectifierCommand", "Text", null);
                    }
                    else
                    {
                        firstKnobGrpBox.SetPropertyFromResKey(resTranslationType, "RectifierCommandA", "Text", null);
                    }
                }
            }
            else if (functionType == FunctionType.CCV_CCC)
            {
                firstKnobGrpBox.SetPropertyFromResKey(resTranslationType, "FiringAngle", "Text", null);
            }
            // The second knob box gets the same title whatever the function type.
            secondKnobGrpBox.SetPropertyFromResKey(resTranslationType, "Bridge2FiringAngle", "Text", null);
            // Meter descriptions also come from resource keys, so UpdateMeters runs again to load
            // them in the new language.
            UpdateMeters();
        }
        #endregion

        #region OnLoad
        /// <summary>
        /// OnLoad event handler.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event parameters</param>
        private void OnLoad(object sender, EventArgs e)
        {
            // This is the only place the moduleForm field is assigned; OnButtonShowConnections
            // gets its form through Module.ModuleForm instead.
            moduleForm = (GalroTixModuleForm)GalroTix.GetApp().MainForm;
            // SetValueNoEvent keeps the movement handlers from firing, so loading the knobs does
            // not write the same values back into the settings. The casts need the settings to
            // hold boxed floats.
            moduleForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)moduleForm.SettingsHvdc["FiringAngle"].Value);
            moduleForm.HvdcGraphicPanel.SecondKnobButton.SetValueNoEvent((float)moduleForm.SettingsHvdc["Bridge2FiringAngle"].Value);
            // Only these four settings are watched; changes made elsewhere to FiringAngle or
            // Bridge2FiringAngle do not move the knobs.
            moduleForm.SettingsHvdc["ControlInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsHvdc["HvdcType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsHvdc["ControlType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
            moduleForm.SettingsHvdc["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            // Sets the meters up once for the current HvdcType, before any setting change can
            // arrive.
            UpdateMeters();
        }
        #endregion

        #region OnFirstKnobButtonMovement
        /// <summary>
        /// OnFirstKnobButtonMovement event handler
        /// </summary>
        private void OnFirstKnobButtonMovement(KnobButtonEventArgs e)
        {
            // The first visible setting gets the value: FiringAngle is checked before Command, and
            // if neither is visible the movement is ignored.
            if (moduleForm.SettingsHvdc["FiringAngle"].Visible)
            {
                moduleForm.SettingsHvdc["FiringAngle"].Value = (float)firstKnobButton.Value;
            }
            else if (moduleForm.SettingsHvdc["Command"].Visible)
            {
                moduleForm.SettingsHvdc["Command"].Value = (float)firstKnobButton.Value;
            }
        }
        #endregion

        #region OnSecondKnobButtonMovement
        /// <summary>
        /// OnSecondKnobButtonMovement event handler
        /// </summary>
        private void OnSecondKnobButtonMovement(KnobButtonEventArgs e)
        {
            // The same visibility rule applies to the second knob, with Bridge2FiringAngle checked
            // before Bridge2Command.
            if (moduleForm.SettingsHvdc["Bridge2FiringAngle"].Visible)
            {
                moduleForm.SettingsHvdc["Bridge2FiringAngle"].Value = (float)secondKnobButton.Value;

            }
            else if (moduleForm.SettingsHvdc["Bridge2Command"].Visible)
            {
                moduleForm.SettingsHvdc["Bridge2Command"].Value = (float)secondKnobButton.Value;
            }
        }
        #endregion

        #region OnButtonStartStop
        /// <summary>
        /// OnButtonStartStop event handler
        /// </summary>
        private void OnButtonStartStop(object sender, EventArgs e)
        {
            // Any state other than START, STOP included, switches to START; only START switches to
            // STOP.
            if ((StartStopStatus)moduleForm.SettingsHvdc["StartStop"].Value != StartStopStatus.START)
            {
                moduleForm.SettingsHvdc["StartStop"].Value = StartStopStatus.START;
            }
            else
            {
                moduleForm.SettingsHvdc["StartStop"].Value = StartStopStatus.STOP;
            }
        }
        #endregion

        #region OnButtonShowConnections
        /// <summary>
        /// OnButtonShowConnections event handler.
        /// </summary>
        private void OnButtonShowConnections(object sender, EventArgs e)
        {
            // Get the HVDC module
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;
            // This local hides the moduleForm field and takes the form from the module rather than
            // from MainForm.
            GalroTixModuleForm moduleForm = (GalroTixModuleForm)hvdcModule.ModuleForm;

            // Show the connections
            moduleForm.ConnectionsForm.Show();
        } // End of OnButtonShowConnections
        #endregion

        #region OnSettingsChanged
        /// <summary>
        /// Called only for the four settings subscribed in OnLoad; any other name falls through the
        /// switch and does nothing.
        /// </summary>
        private void OnSettingsChanged(Object obj, SettingEventArgs args)
        {
            // Fetched on every call, although only the first case group uses it.
            GalroTix hvdc = (GalroTix)LVApp.GetApp(typeof(GalroTix));
            switch (args.Setting.Name)
            {
                // Any change of function, control input or control type rebuilds the meters and
                // asks the application to resend the settings for its data table.
                case "HvdcType":
                case "ControlInput":
                case "ControlType":
                    {
                        UpdateMeters();
                        hvdc.SendSettingsForDataTableChanged();
                        break;
                    }
                case "StartStop":
                    {
                        // Sets the checkbox from the setting itself, so after OnButtonStartStop
                        // the checkbox shows the stored state rather than the click.
                        buttonStartStop.Checked = (StartStopStatus)moduleForm.SettingsHvdc["StartStop"].Value == StartStopStatus.START;
                    }
                    break;
            }
        }
        #endregion

        #region OnRefreshClick
        // **********************************************
        // Function: OnRefreshClick
        // Description: Refreshes the toolbar clicked
        // **********************************************
        private void OnRefreshClick(object sender, EventArgs e)
        {
            // Call back the module form so that it call back me
            moduleForm.OnMeterToolbarButton((string)((Control)sender).Tag);
            // Unchecking after the one-off request makes this checkbox behave as a push button;
            // the continuous refresh checkbox keeps the state the user gave it.
            refreshButton.Checked = false;

        } // End of OnRefreshClick
        #endregion

        #region OnContRefreshClick
        // **********************************************
        // Function: OnContRefreshClick
        // Description: Refreshes the toolbar clicked
        // **********************************************
        private void OnContRefreshClick(object sender, EventArgs e)
        {
            // Call back the module form so that it call back me
            moduleForm.OnMeterToolbarButton((string)((Control)sender).Tag);

        } // End of OnContRefreshClick
        #endregion

        #region OnMeterSettingsChanged
        // **********************************************
        // Function: OnMeterSettingsChanged
        // Description: Meter settings event handler
        // **********************************************
        private void OnMeterSettingsChanged(object sender, MeterEventArgs e)
        {
            // Only meter1 has this handler in InitializeComponent; the stored value is written
            // again after the meter's settings change.
            DisplayMeter1();
        } // End of OnMeterSettingsChanged
        #endregion

        #region DisplayMeter1
        // **********************************************
        // Function: DisplayMeter1
        // Description: Display the meter 1
        // **********************************************
        private void DisplayMeter1()
        {
            // Writes the stored value only; setting up the meter is left to UpdateMeters.
            meter1.Value = meter1Data;
        } // End of DisplayMeter1
        #endregion

        #region DisplayMeter2
        // **********************************************
        // Function: DisplayMeter2
        // Description: Display the meter 2
        // **********************************************
        private void DisplayMeter2()
        {
            // Writes the stored value to the second meter; nothing in InitializeComponent makes
            // meter2 call this on its own setting changes.
            meter2.Value = meter2Data;
        } // End of DisplayMeter2
        #endregion

        #region UpdateMeters
        /// <summary>
        /// Both meters and their group are hidden first, then shown and set up only for M167_1.
        /// This method runs on load, on translation and on three setting changes.
        /// </summary>
        private void UpdateMeters()
        {
            Type resTranslationType = typeof(RaltaLia.Instruments.GalroTix.Resources.Translation.Strings);

            FunctionType functionType = (FunctionType)moduleForm.SettingsHvdc["HvdcType"].Value;

            // Everything is hidden first, so any function other than M167_1 leaves the meters group
            // and both meters hidden.
            metersGroupBox.Visible = false;
            meter1.Visible = false;
            meter2.Visible = false;
            if (functionType == FunctionType.M167_1)
            {
                // Resizes the group from its designer width of 295 to 262 before showing it.
                metersGroupBox.Width = 262;
                metersGroupBox.Height = 170;
                metersGroupBox.Visible = true;
                // Each meter is given a new "FiringAngle" type with its own angle function object.
                // Both meters display with one decimal.
                meter1.MeterType = new LVMeterType("FiringAngle", 0, new GalroTixAngleFunction());
                meter1.Precision = "#0.0";
                meter1.SetPropertyFromResKey(resTranslationType, "MeterRectifierDesc", "Description", null);
                // The mode index is reset to the first mode and UpdateMode applies it.
                meter1.Modes.CurrentModeIndex = 0;
                meter1.UpdateMode();
                meter1.Visible = true;

                meter2.MeterType = new LVMeterType("FiringAngle", 0, new GalroTixAngleFunction());
                meter2.Precision = "#0.0";
                meter2.SetPropertyFromResKey(resTranslationType, "MeterInverterDesc", "Description", null);
                meter2.Modes.CurrentModeIndex = 0;
                meter2.UpdateMode();
                meter2.Visible = true;
            }

            // Repaints the panel so the visibility and layout changes show at once.
            this.Refresh();
        }
        #endregion

        #region InitializeComponent
        /// <summary>
        /// Builds the controls and wires their handlers: the knob ValueChanged events, the button
        /// clicks, meter1's MeterSettingChanged and Load to OnLoad. Both knobs span 100 to 20000
        /// over dial angles 30 to 330, start at 10000 and step by 10 in fine mode. The panel docks
        /// only at the bottom and has no close button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalroTixGraphicPanel));
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.labelStartStop = new RaltaLia.Windows.Forms.LVLabel();
            this.metersGroupBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.meter2 = new RaltaLia.Windows.Forms.Meter();
            this.meter1 = new RaltaLia.Windows.Forms.Meter();
            this.contRefreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
            this.refreshButton = new RaltaLia.Windows.Forms.LVCheckBox();
            this.firstKnobGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.firstKnobButton = new RaltaLia.Windows.Forms.LVKnobBtn();
            this.buttonStartStop = new RaltaLia.Windows.Forms.LVCheckBox();
            this.secondKnobGrpBox = new RaltaLia.Windows.Forms.LVGroupBox();
            this.secondKnobButton = new RaltaLia.Windows.Forms.LVKnobBtn();
            this.buttonShowConnections = new System.Windows.Forms.Button();
            this.metersGroupBox.SuspendLayout();
            this.firstKnobGrpBox.SuspendLayout();
            this.secondKnobGrpBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelStartStop
            // 
            this.labelStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelStartStop.Location = new System.Drawing.Point(135, 33);
            this.labelStartStop.Name = "labelStartStop";
            this.labelStartStop.Size = new System.Drawing.Size(84, 34);
            this.labelStartStop.TabIndex = 10;
            this.labelStartStop.Text = "Start/Stop";
            this.labelStartStop.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.languageProvider.SetTranslationID(this.labelStartStop, "StartStop");
            // 
            // metersGroupBox
            // 
            this.metersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.metersGroupBox.Controls.Add(this.meter2);
            this.metersGroupBox.Controls.Add(this.meter1);
            this.metersGroupBox.Controls.Add(this.contRefreshButton);
            this.metersGroupBox.Controls.Add(this.refreshButton);
            this.metersGroupBox.Location = new System.Drawing.Point(500, 12);
            this.metersGroupBox.Name = "metersGroupBox";
            this.metersGroupBox.Size = new System.Drawing.Size(295, 170);
            this.metersGroupBox.TabIndex = 12;
            this.metersGroupBox.TabStop = false;
            this.languageProvider.SetTranslationID(this.metersGroupBox, "Meters");
            // 
            // meter2
            // 
            this.meter2.Active = true;
            this.meter2.AllowDrop = true;
            this.meter2.AnalogRange = RaltaLia.Windows.Forms.Meter.Range.Auto;
            this.meter2.AnalogValue = 0;
            this.meter2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter2.Clipping = false;
            this.meter2.Description = "PQS1 (E1,I1)";
            this.meter2.DigitalValMax = 9999;
            this.meter2.DigitalValMin = -9999;
            this.meter2.DisplayState = RaltaLia.Windows.Forms.DisplayState.Digital;
            this.meter2.DisplayType = RaltaLia.Windows.Forms.DeviceType.Numeric;
            this.meter2.IsEditable = true;
            this.meter2.IsMeteringEms = false;
            this.meter2.Location = new System.Drawing.Point(140, 51);
            this.meter2.MeterFunction = "lvButton1";
            this.meter2.MeterName = "H2";
            this.meter2.MeterType = null;
            this.meter2.Name = "meter2";
            this.meter2.Precision = "#0.0";
            this.meter2.Size = new System.Drawing.Size(117, 109);
            this.meter2.TabIndex = 3;
            this.meter2.Value = 0;
            // 
            // meter1
            // 
            this.meter1.Active = true;
            this.meter1.AllowDrop = true;
            this.meter1.AnalogRange = RaltaLia.Windows.Forms.Meter.Range.Auto;
            this.meter1.AnalogValue = 0;
            this.meter1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.meter1.Clipping = false;
            this.meter1.Description = "PQS1 (E1,I1)";
            this.meter1.DigitalValMax = 9999;
            this.meter1.DigitalValMin = -9999;
            this.meter1.DisplayState = RaltaLia.Windows.Forms.DisplayState.Digital;
            this.meter1.DisplayType = RaltaLia.Windows.Forms.DeviceType.Numeric;
            this.meter1.IsEditable = true;
            this.meter1.IsMeteringEms = false;
            this.meter1.Location = new System.Drawing.Point(6, 51);
            this.meter1.MeterFunction = "lvButton1";
            this.meter1.MeterName = "H1";
            this.meter1.MeterType = null;
            this.meter1.Name = "meter1";
            this.meter1.Precision = "#0.0";
            this.meter1.Size = new System.Drawing.Size(117, 109);
            this.meter1.TabIndex = 2;
            this.meter1.Value = 0;
            this.meter1.MeterSettingChanged += new RaltaLia.Windows.Forms.Meter.MeterSettingChangedHandler(this.OnMeterSettingsChanged);
            // 
            // contRefreshButton
            // 
            this.contRefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.contRefreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.contRefreshButton.Image = ((System.Drawing.Image)(resources.GetObject("contRefreshButton.Image")));
            this.contRefreshButton.Location = new System.Drawing.Point(30, 22);
            this.contRefreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.contRefreshButton.Name = "contRefreshButton";
            this.contRefreshButton.Size = new System.Drawing.Size(24, 23);
            this.contRefreshButton.TabIndex = 1;
            this.contRefreshButton.Tag = "View.ContinuousRefresh";
            this.contRefreshButton.UseVisualStyleBackColor = true;
            this.contRefreshButton.Click += new System.EventHandler(this.OnContRefreshClick);
            // 
            // refreshButton
            // 
            this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.refreshButton.Appearance = System.Windows.Forms.Appearance.Button;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.Location = new System.Drawing.Point(6, 22);
            this.refreshButton.Margin = new System.Windows.Forms.Padding(0);
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(24, 23);
            this.refreshButton.TabIndex = 0;
            this.refreshButton.Tag = "View.Refresh";
            this.refreshButton.UseVisualStyleBackColor = true;
            this.refreshButton.Click += new System.EventHandler(this.OnRefreshClick);
            // 
            // firstKnobGrpBox
            // 
            this.firstKnobGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.firstKnobGrpBox.Controls.Add(this.firstKnobButton);
            this.firstKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.firstKnobGrpBox.Location = new System.Drawing.Point(10, 7);
            this.firstKnobGrpBox.Name = "firstKnobGrpBox";
            this.firstKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.firstKnobGrpBox.TabIndex = 6;
            this.firstKnobGrpBox.TabStop = false;
            this.firstKnobGrpBox.Text = "Switching Frequency";
            // 
            // firstKnobButton
            // 
            this.firstKnobButton.DragType = RaltaLia.Windows.Forms.DragType.Circular;
            this.firstKnobButton.FineStep = 10;
            this.firstKnobButton.ForeColor = System.Drawing.Color.White;
            this.firstKnobButton.Invert = false;
            this.firstKnobButton.Location = new System.Drawing.Point(6, 28);
            this.firstKnobButton.MaxAngle = 330;
            this.firstKnobButton.MaxText = "20000";
            this.firstKnobButton.MaxValue = 20000;
            this.firstKnobButton.MinAngle = 30;
            this.firstKnobButton.MinText = "100";
            this.firstKnobButton.MinValue = 100;
            this.firstKnobButton.Name = "firstKnobButton";
            this.firstKnobButton.Radius = 50;
            this.firstKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.firstKnobButton, false);
            this.firstKnobButton.Size = new System.Drawing.Size(95, 136);
            this.firstKnobButton.TabIndex = 3;
            this.firstKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.firstKnobButton.ThickMarkDegre = 30;
            this.firstKnobButton.ThickMarkVisible = true;
            this.firstKnobButton.Value = 10000;
            this.firstKnobButton.ValueChanged += new RaltaLia.Windows.Forms.KnobButtonChanged(this.OnFirstKnobButtonMovement);
            // 
            // buttonStartStop
            // 
            this.buttonStartStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonStartStop.Appearance = System.Windows.Forms.Appearance.Button;
            this.buttonStartStop.Location = new System.Drawing.Point(149, 71);
            this.buttonStartStop.Name = "buttonStartStop";
            this.buttonStartStop.Size = new System.Drawing.Size(41, 41);
            this.buttonStartStop.TabIndex = 8;
            this.buttonStartStop.UseVisualStyleBackColor = true;
            this.buttonStartStop.Click += new System.EventHandler(this.OnButtonStartStop);
            // 
            // secondKnobGrpBox
            // 
            this.secondKnobGrpBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.secondKnobGrpBox.Controls.Add(this.secondKnobButton);
            this.secondKnobGrpBox.ForeColor = System.Drawing.SystemColors.ControlText;
            this.secondKnobGrpBox.Location = new System.Drawing.Point(202, 7);
            this.secondKnobGrpBox.Name = "secondKnobGrpBox";
            this.secondKnobGrpBox.Size = new System.Drawing.Size(105, 170);
            this.secondKnobGrpBox.TabIndex = 15;
            this.secondKnobGrpBox.TabStop = false;
            this.secondKnobGrpBox.Text = "Switching Frequency";
            // 
            // secondKnobButton
            // 
            this.secondKnobButton.DragType = RaltaLia.Windows.Forms.DragType.Circular;
            this.secondKnobButton.FineStep = 10;
            this.secondKnobButton.ForeColor = System.Drawing.Color.White;
            this.secondKnobButton.Invert = false;
            this.secondKnobButton.Location = new System.Drawing.Point(6, 28);
            this.secondKnobButton.MaxAngle = 330;
            this.secondKnobButton.MaxText = "20000";
            this.secondKnobButton.MaxValue = 20000;
            this.secondKnobButton.MinAngle = 30;
            this.secondKnobButton.MinText = "100";
            this.secondKnobButton.MinValue = 100;
            this.secondKnobButton.Name = "secondKnobButton";
            this.secondKnobButton.Radius = 50;
            this.secondKnobButton.ShowArrows = true;
            this.mHelpProvider.SetShowHelp(this.secondKnobButton, false);
            this.secondKnobButton.Size = new System.Drawing.Size(95, 136);
            this.secondKnobButton.TabIndex = 3;
            this.secondKnobButton.TextFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.secondKnobButton.ThickMarkDegre = 30;
            this.secondKnobButton.ThickMarkVisible = true;
            this.secondKnobButton.Value = 10000;
            this.secondKnobButton.ValueChanged += new RaltaLia.Windows.Forms.KnobButtonChanged(this.OnSecondKnobButtonMovement);
            // 
            // buttonShowConnections
            // 
            this.buttonShowConnections.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonShowConnections.AutoSize = true;
            this.buttonShowConnections.Location = new System.Drawing.Point(887, 154);
            this.buttonShowConnections.Name = "buttonShowConnections";
            this.buttonShowConnections.Size = new System.Drawing.Size(125, 23);
            this.buttonShowConnections.TabIndex = 16;
            this.buttonShowConnections.Text = "Show Connections";
            this.buttonShowConnections.UseVisualStyleBackColor = true;
            this.buttonShowConnections.Click += new System.EventHandler(this.OnButtonShowConnections);
            // 
            // GalroTixGraphicPanel
            // 
            this.AllowEndUserDocking = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1024, 189);
            this.CloseButton = false;
            this.ControlBox = false;
            this.Controls.Add(this.secondKnobGrpBox);
            this.Controls.Add(this.metersGroupBox);
            this.Controls.Add(this.labelStartStop);
            this.Controls.Add(this.buttonStartStop);
            this.Controls.Add(this.firstKnobGrpBox);
            this.Controls.Add(this.buttonShowConnections);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom;
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GalroTixGraphicPanel";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottom;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.OnLoad);
            this.metersGroupBox.ResumeLayout(false);
            this.firstKnobGrpBox.ResumeLayout(false);
            this.secondKnobGrpBox.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
