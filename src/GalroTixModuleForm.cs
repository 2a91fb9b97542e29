/*
 * Hosts the main window of an instrument module that works with two controllers from an
 * acquisition factory, each chosen by an index and shown with its serial number and connection
 * state in the status bar. Loading fetches both controllers, builds the diagram and SCADA panels,
 * opens the thyristors and then creates the settings panel. Closing stops the run, writes all
 * settings and closes the thyristors. Changes to four settings, start/stop among them, decide
 * whether a 500 ms timer keeps requesting meter refreshes, and the scadaView flag picks the panel
 * that gets meter data and the refresh setting the timer writes. GetTableSetting and GetTableData
 * build matching lists of labels and values, and connection calls from other threads are
 * marshalled to the UI thread with Invoke.
 */
using System;
using System.Resources;
using System.Reflection;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Collections;
using System.Timers;
using System.ComponentModel;
using System.IO;

using WeifenLuo.WinFormsUI.Docking;

using RaltaLia;
using RaltaLia.Windows.Forms;
using RaltaLia.AcqInterfaces;

using RaltaLia.Instruments.GalroTix.Resources.Translation;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;

using Settings = RaltaLia.Settings;

using Localization = RaltaLia.Localization;
using LVEmsGlobal = RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using System.Runtime.Remoting;
using Microsoft.Win32;

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Implements the translatable-container contract through Translate and OnTranslate. The
    /// settings store, the two controller references and the scadaView flag are the shared state
    /// the other members read.
    /// </summary>
    public class GalroTixModuleForm : LVModuleForm, Localization.ITranslatableContainer
	{
		#region Declarations Members (Data)

        /// <summary>
        /// These signatures match GetConnectionState and SetConnectionState, so each method can
        /// wrap itself in a delegate and run again on the UI thread through Invoke.
        /// </summary>
        public delegate LVEmsGlobal.ConnectionState GetConnectionStateThreadSafe();
        public delegate void SetConnectionStateThreadSafe(
            string sn,
            LVEmsGlobal.ConnectionState state);

		/// <summary>
		/// Created in Initialize rather than in the constructor, so it stays null until OnLoad has
		/// called Initialize. ShowNormal, which OnLoad calls first, checks it for null.
		/// </summary>
		protected GalroTixSettingsPanel settingsPanel;
        /// <summary>
        /// Created in the constructor and docked into dockPanelMeters. It receives meter frames in
        /// the normal view and owns the continuous-refresh button that is kept in step with the
        /// menu.
        /// </summary>
        protected GalroTixGraphicPanel  hvdcGraphic;

		/// <summary>
		/// ShowScada saves the settings panel's dock state here before auto-hiding the panel, and
		/// ShowNormal restores it.
		/// </summary>
		private WeifenLuo.WinFormsUI.Docking.DockState settingsDockState = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;

		/// <summary>
		/// Settings store read by most methods here. The constructor subscribes to four of its
		/// entries, and the refresh timer writes its refresh entries.
		/// </summary>
		private GalroTixSettings settings;
        private GalroTixConnectionsForm connectionsForm = null;
        private GalroTixSchematicForm schematicForm;

        /// <summary>
        /// UpdateStatusBar reads these serial numbers from the two controllers. SetConnectionState
        /// matches incoming serial numbers against them to choose which status label to update.
        /// </summary>
        private string serialNumber = "";
        private string serialNumber2 = "";

        private GalroTixDiagramPanel diagramPanel;
        private GalroTixScadaPanel scadaPanel;
        /// <summary>
        /// Factory indices of the primary and second controller. Both start at 0, which is the
        /// value OnLoad uses when no index setter has run yet.
        /// </summary>
        private int module9063Index = 0;
        private int module9063DualIndex = 0;

        /// <summary>
        /// True while the SCADA panel is shown. It picks the panel UpdateData feeds and the setting
        /// OnRefreshTick writes, and it forces continuous refresh in SelectStartOrStopMeter.
        /// </summary>
        private bool scadaView = false;

        /// <summary>
        /// Last state SetConnectionState reported for each controller. GetConnectionState combines
        /// the two.
        /// </summary>
        private LVEmsGlobal.ConnectionState connectionStateBridge1;
        private LVEmsGlobal.ConnectionState connectionStateBridge2;

        /// <summary>
        /// Ticks every 500 ms once started. Only StartContinuousRefresh and StopContinuousRefresh
        /// start and stop it.
        /// </summary>
        System.Timers.Timer timerRefresh;

        /// <summary>
        /// Controller references for the primary and second index. OnLoad, OnClosing and the two
        /// index setters fetch them again from the factory.
        /// </summary>
        IEmsDaiController moduleEms = null;
        IEmsDaiController moduleDualEms = null;

        #endregion

        private System.ComponentModel.IContainer components;

        private RaltaLia.Windows.Forms.LVModuleMenu mainMenu;
        private MenuItem fileMenu;
        private MenuItem fileCloseMenu;
        private MenuItem viewMenu;
        private MenuItem settingsMenu;
        private MenuItem helpMenu;
        private MenuItem contentsMenu;
        private LVLanguagePropertyProvider languageProvider;
        private LVIdPropertyProvider idProvider;
        private MenuItem viewRefreshMenu;
        private MenuItem viewContinuousRefreshMenu;
        private MenuItem menuItem3;
        private MenuItem menuZoomIn;
        private MenuItem menuZoomOut;
        private MenuItem menuItem4;
        private ToolStripStatusLabel toolStripStatusLabelSerialNumber;
        private ToolStripStatusLabel toolStripStatusLabelConnectState;
        private ToolStripStatusLabel toolStripStatusLabelSerialNumber2;
        private ToolStripStatusLabel toolStripStatusLabelConnectState2;
        private StatusStrip statusStrip;
        private DockPanel dockPanelMeters;
        private DockPanel dockPanel;

		//================================================
		// METHODES PUBLIQUES 
		//------------------------------------------------

		#region Methodes Publiques

		public GalroTixModuleForm (IntPtr hParent)
		{
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//-----------------------
			// Retrieves module settings.
			settings = new GalroTixSettings();

			// Registers this form's language provider under the form itself, so the translation
			// ids assigned in InitializeComponent can be looked up for this form.
			Localization.LVLanguage.LanguagePropertyProviderHashtable.Add(this, languageProvider);

			mainMenu.EnableItemEvents ();

			// All four subscriptions go to OnSettingsChanged, which switches on the setting name.
			// A setting subscribed here but missing from that switch would be ignored.
			settings["HvdcType"].SettingsChanged += new Settings.SettingsHandler (OnSettingsChanged);
			settings["StartStop"].SettingsChanged += new Settings.SettingsHandler(OnSettingsChanged);
			settings["ControlInput"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);
			settings["CommandInput"].SettingsChanged += new RaltaLia.Settings.SettingsHandler(OnSettingsChanged);

			//-----------------------
			// Finishes UI initialization.
			base.Initialize ();
			// Writes hParent into the window's parent field to tie the module window to the host
			// window. releaseParent writes zero back.
			Win32.SetWindowLong (Handle, Win32.GWW_HWNDPARENT, hParent);

			//-----------------------
			// Shows meters.
			hvdcGraphic = new GalroTixGraphicPanel ();
			// Limited to the document area, so the meter panel fills dockPanelMeters and cannot be
			// dragged to a side.
			hvdcGraphic.DockAreas = DockAreas.Document;
			hvdcGraphic.Show(dockPanelMeters, DockState.Document);

            // The timer is created stopped. Ticks begin only when StartContinuousRefresh runs, so
            // nothing is refreshed until the view or the start state asks for it.
            timerRefresh = new System.Timers.Timer();
            timerRefresh.Interval = 500;
            timerRefresh.Elapsed += new System.Timers.ElapsedEventHandler(OnRefreshTick);

            // These handlers run on every activation change, so their window-order calls are
            // repeated each time the form gains or loses focus.
            this.Activated += new System.EventHandler(GalroTixModuleForm_Activated);
            this.Deactivate += new System.EventHandler(GalroTixModuleForm_Deactivate);
		}

		/// <summary>
		/// Strings.Culture is set before the global language change, so any Strings lookup made
		/// during or after SetLanguage already uses the new culture. For example, "fr" becomes the
		/// specific culture fr-FR.
		/// </summary>
		public void Translate(string language)
		{
			// Sets the new culture for the language independent resources (e.g. images)
			Strings.Culture = CultureInfo.CreateSpecificCulture(language);

			Localization.LVLanguage.SetLanguage(language);
		}

		public override void OnTranslate(object sender, EventArgs e)
		{
			// The base translation runs first, then the caption is set from resource key LKEY_102
			// through LVThreadSafe.
			base.OnTranslate(sender, e);

			Type sourceClass = typeof(Strings);
            LVThreadSafe.SetPropertyFromResKey(this, sourceClass, "LKEY_102", "Text", null);
		}

		public ResourceManager GetRessMgr()
		{
			// Returns the translation resource manager for the assembly that contains this form.
			return Localization.LVLanguage.GetTranslateResManager(Assembly.GetExecutingAssembly());
		}

        public GalroTixSettingsPanel HvdcSettingsPanel
		{
			get { return settingsPanel; }
		}

		public GalroTixSettings SettingsHvdc
		{
			get { return settings; }
		}

        public GalroTixGraphicPanel HvdcGraphicPanel
		{
			get { return hvdcGraphic; }
		}

        /// <summary>
        /// ConnectionsForm and SchematicForm return null until OnLoad has created them.
        /// </summary>
        public GalroTixConnectionsForm ConnectionsForm
        {
            get { return connectionsForm; }
        }

        public GalroTixSchematicForm SchematicForm
        {
            get { return schematicForm; }
        }

        /// <summary>
        /// DiagramPanel and ScadaPanel are null before OnLoad. ProcessCommand's zoom commands go
        /// through DiagramPanel.
        /// </summary>
        public GalroTixDiagramPanel DiagramPanel
        {
            get { return diagramPanel; }
        }

        public GalroTixScadaPanel ScadaPanel
        {
            get { return scadaPanel; }
        }

		public void releaseParent()
		{
			// Undoes the constructor's parent assignment by writing a zero handle.
			Win32.SetWindowLong(Handle, Win32.GWW_HWNDPARENT, new System.IntPtr(0));
		}
        
		public void GetTableSetting (ref string instrument, ref string instrumentName, ref ArrayList setting)
		{
			// Fills setting with one label-and-unit record per visible meter or setting. It walks
			// the same checks in the same order as GetTableData, so the n-th record here describes
			// the n-th value there. For example, with both meters and only StartTime visible, the
			// list holds meter 1, meter 2, then start time in seconds.
			LVRecordSetting recordSetting = new LVRecordSetting ();

			FunctionType hvdcType = ((FunctionType)settings["HvdcType"].Value);
			ControlInputEnum controlInput = ((ControlInputEnum)settings["ControlInput"].Value);

			// Every record is tagged with the application's type name, the same tag AddRecord uses
			// for data records.
			instrument = GalroTix.GetApp().GetType().Name;
			instrumentName = Strings.LKEY_120;

			// The caller's list is cleared first, so repeated calls replace its contents instead
			// of appending.
			setting.Clear ();

			// Meter labels join the meter name and description. The unit is whatever the meter
			// currently shows, so changing the meter's units changes the header.
			if (hvdcGraphic.Meter1.Visible) 
			{
				recordSetting = new LVRecordSetting (
					instrument, 
					hvdcGraphic.Meter1.MeterName + ": " + hvdcGraphic.Meter1.Description,
					hvdcGraphic.Meter1.Modes.CurrentUnits.CurrentSingleUnit,
					"" );
				setting.Add(recordSetting);
			}
			if (hvdcGraphic.Meter2.Visible) 
			{
				recordSetting = new LVRecordSetting (
					instrument, 
					hvdcGraphic.Meter2.MeterName + ": " + hvdcGraphic.Meter2.Description,
					hvdcGraphic.Meter2.Modes.CurrentUnits.CurrentSingleUnit,
					"" );
				setting.Add(recordSetting);
			}

			// StartTime and StopTime are recorded with the unit "s".
			if (settings["StartTime"].Visible) 
			{
				recordSetting = new LVRecordSetting (
					instrument, 
					Strings.DataStartTime,
					"s",
					"" );
				setting.Add(recordSetting);
			}

            if (settings["StopTime"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataStopTime,
                    "s",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["FiringAngle"].Visible)
            {
                // CCV_CCC uses the plain firing-angle label; other types label it as bridge
                // 1.
                if ((FunctionType)settings["HvdcType"].Value == FunctionType.CCV_CCC)
                {
                    recordSetting = new LVRecordSetting(
                        instrument,
                        Strings.DataFiringAngle,
                        "°",
                        "");
                    setting.Add(recordSetting);
                }
                else
                {
                    recordSetting = new LVRecordSetting(
                        instrument,
                        Strings.DataBridge1FiringAngle,
                        "°",
                        "");
                    setting.Add(recordSetting);
                };
            }

            if (settings["Command"].Visible)
            {
                // INVERTER labels the Command setting as bridge 2; every other control
                // type labels it as bridge 1.
                if ((ControlTypeEnum)settings["ControlType"].Value == ControlTypeEnum.RECTIFIER)
                {
                    recordSetting = new LVRecordSetting(
                        instrument,
                        Strings.DataBridge1Command,
                        "%",
                        "");
                    setting.Add(recordSetting);
                }
                else if ((ControlTypeEnum)settings["ControlType"].Value == ControlTypeEnum.INVERTER)
                {
                    recordSetting = new LVRecordSetting(
                        instrument,
                        Strings.DataBridge2Command,
                        "%",
                        "");
                    setting.Add(recordSetting);
                }
                else
                {
                    recordSetting = new LVRecordSetting(
                        instrument,
                        Strings.DataBridge1Command,
                        "%",
                        "");
                    setting.Add(recordSetting);
                };
            }

            // Kp and Ki records carry an empty unit string.
            if (settings["Kp"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge1Kp,
                    "",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["Ki"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge1Ki,
                    "",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["CutOffFreq"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge1CutOffFreq,
                    "Hz",
                    "");
                setting.Add(recordSetting);
            }

            // The Bridge2 entries repeat the bridge-1 entries above with the same units.
            if (settings["Bridge2FiringAngle"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge2FiringAngle,
                    "°",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["Bridge2Command"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge2Command,
                    "%",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["Bridge2Kp"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge2Kp,
                    "",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["Bridge2Ki"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge2Ki,
                    "",
                    "");
                setting.Add(recordSetting);
            }

            if (settings["Bridge2CutOffFreq"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataBridge2CutOffFreq,
                    "Hz",
                    "");
                setting.Add(recordSetting);
            }

            // DeltaI is recorded with the unit "A".
            if (settings["DeltaI"].Visible)
            {
                recordSetting = new LVRecordSetting(
                    instrument,
                    Strings.DataDeltaI,
                    "A",
                    "");
                setting.Add(recordSetting);
            }
		}
        
		public void GetTableData (ref ArrayList data)
		{
            // Produces the values that match GetTableSetting's records. Meters are formatted with
            // their own precision string, settings with ToString, and AddRecord converts each
            // string back to a float. For example, if Meter1 holds 3.14159 with precision "F2",
            // the string is "3.14" and the recorded value is 3.14, so table values keep the
            // meter's rounding.
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;
            string instrument = GalroTix.GetApp().GetType().Name;

            LVRecordData recordData = new LVRecordData();
			FunctionType hvdcType = ((FunctionType)settings["HvdcType"].Value);
            ControlInputEnum controlInput = ((ControlInputEnum)settings["ControlInput"].Value);

			// The list is cleared so it holds only this call's values and stays aligned with the
			// settings list.
			data.Clear ();

			// Metters values
			if (hvdcGraphic.Meter1.Visible) 
			{
				Meter Meter = hvdcGraphic.Meter1;
                String precision = Meter.Precision;
				AddRecord (ref data, Meter.MeterName + ": " + Meter.Description,
								Meter.Value.ToString(precision));
			}
			if (hvdcGraphic.Meter2.Visible) 
			{
				Meter Meter = hvdcGraphic.Meter2;
                String precision = Meter.Precision;
				AddRecord (ref data, Meter.MeterName + ": " + Meter.Description,
					Meter.Value.ToString(precision));
			}

			if (settings["StartTime"].Visible) 
			{
				AddRecord (ref data, Strings.DataStartTime, settings["StartTime"].Value.ToString());
			}
            if (settings["StopTime"].Visible)
            {
                AddRecord(ref data, Strings.DataStopTime, settings["StopTime"].Value.ToString());
            }
            if (settings["FiringAngle"].Visible)
            {
                // The label choice matches GetTableSetting's. The value always comes from
                // FiringAngle, whichever label is used.
                if ((FunctionType)settings["HvdcType"].Value == FunctionType.CCV_CCC)
                {
                    AddRecord(ref data, Strings.DataFiringAngle, settings["FiringAngle"].Value.ToString());
                }
                else
                {
                    AddRecord(ref data, Strings.DataBridge1FiringAngle, settings["FiringAngle"].Value.ToString());
                };
            }
            if (settings["Command"].Visible)
            {
                // The value is always read from Command; only its label switches between bridge 1
                // and bridge 2, as in GetTableSetting.
                if ((ControlTypeEnum)settings["ControlType"].Value == ControlTypeEnum.RECTIFIER)
                {
                    AddRecord(ref data, Strings.DataBridge1Command, settings["Command"].Value.ToString());
                }
                else if ((ControlTypeEnum)settings["ControlType"].Value == ControlTypeEnum.INVERTER)
                {
                    AddRecord(ref data, Strings.DataBridge2Command, settings["Command"].Value.ToString());
                }
                else
                {
                    AddRecord(ref data, Strings.DataBridge1Command, settings["Command"].Value.ToString());
                };
            }
            if (settings["Kp"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge1Kp, settings["Kp"].Value.ToString());
            }
            if (settings["Ki"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge1Ki, settings["Ki"].Value.ToString());
            }
            if (settings["CutOffFreq"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge1CutOffFreq, settings["CutOffFreq"].Value.ToString());
            }
            if (settings["Bridge2FiringAngle"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge2FiringAngle, settings["Bridge2FiringAngle"].Value.ToString());
            }
            if (settings["Bridge2Command"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge2Command, settings["Bridge2Command"].Value.ToString());
            }
            if (settings["Bridge2Kp"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge2Kp, settings["Bridge2Kp"].Value.ToString());
            }
            if (settings["Bridge2Ki"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge2Ki, settings["Bridge2Ki"].Value.ToString());
            }
            if (settings["Bridge2CutOffFreq"].Visible)
            {
                AddRecord(ref data, Strings.DataBridge2CutOffFreq, settings["Bridge2CutOffFreq"].Value.ToString());
            }
            if (settings["DeltaI"].Visible)
            {
                AddRecord(ref data, Strings.DataDeltaI, settings["DeltaI"].Value.ToString());
            }
		}


        public void UpdateData(float[] data)
        {
            // data[3] holds the index of the controller that sent the frame, and source is true
            // when it equals the primary index. For example, with module9063Index 2, a frame whose
            // fourth element is 2.0 is flagged primary and one with 5.0 is not.
            bool source = (data[3] == module9063Index)?true:false;

            if (scadaView)
            {
                scadaPanel.SetMeterData(data, source);
            }
            else
            {
                hvdcGraphic.SetMeterData(data, source);
            }
        }

        public void UpdateDataScada(float[] data)
        {
            // Uses the same source test as UpdateData, but the index is in data[0]. The frame
            // always goes to the SCADA panel, whatever the current view.
            bool source = (data[0] == module9063Index) ? true : false;

            scadaPanel.SetMeterDataScada(data, source);
        }

        public void OnMeterToolbarButton(String id)
        {
            // The id goes to ProcessCommand, so callers must pass one of the menu ids such as
            // View.Refresh; any other id is only traced.
            this.ProcessCommand(id);
        }

        public void StopHvdc()
        {
            //-----------------------
            // Stops the application.
            settings["StartStop"].Value = Settings.StartStopStatus.STOP;
        }

        public void SetACNetwork( LVEmsGlobal.ACNetwork network )
        {
            // The local named Settings hides the Settings namespace alias inside this method.
            GalroTixSettings Settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;
            Settings.SetACNetwork(network);
            // The upper limit of CutOffFreq is set on every call: 180 for ZVI_3_400 and ZVI_3_480,
            // and 150 for any other network. Switching back from a ZVI network therefore lowers it
            // again.
            if (network == LVEmsGlobal.ACNetwork.ZVI_3_400 || network == LVEmsGlobal.ACNetwork.ZVI_3_480)
            {
                Settings["CutOffFreq"].Up = 180;
            }
            else
            {
                Settings["CutOffFreq"].Up = 150;
            }
            this.Refresh();
        }

        public void SetModule9063Index(Int32 index)
        {
            GalroTixSettings Settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;
            IFactory acqFactory = hvdcModule.AcqFactory;

            // moduleEms must hold the new controller before UpdateStatusBar reads its serial
            // number. Otherwise the status bar, and the serial number SetConnectionState matches
            // against, would belong to the old controller.
            moduleEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), index);

            module9063Index = index;

            Settings.SetModule9063Index(module9063Index);

            //----------------------------
            UpdateStatusBar();
            //----------------------------
        }

        public void SetConnectionState(String sn, LVEmsGlobal.ConnectionState state)
        {
            // Off the UI thread, the method calls itself again through Invoke, which blocks until
            // the UI thread has run it; that inner call takes the direct path.
            if (base.InvokeRequired)
            {
                SetConnectionStateThreadSafe d = new SetConnectionStateThreadSafe(SetConnectionState);

                object[] sendVal = { sn, state };
                base.Invoke(d, sendVal);
                return;
            }

            // An sn that matches both stored serial numbers updates both labels, and one that
            // matches neither changes nothing. Connected shows black text; any other state shows
            // the unconnected text in red.
            if (serialNumber == sn)
            {
                connectionStateBridge1 = state;

                if (state == LVEmsGlobal.ConnectionState.Connected)
                {
                    toolStripStatusLabelConnectState.Text = Strings.StateConnected;
                    toolStripStatusLabelConnectState.ForeColor = Color.Black;
                }
                else
                {
                    toolStripStatusLabelConnectState.Text = Strings.StateUnconnected;
                    toolStripStatusLabelConnectState.ForeColor = Color.Red;
                }
            }

            if (serialNumber2 == sn)
            {
                connectionStateBridge2 = state;

                if (state == LVEmsGlobal.ConnectionState.Connected)
                {
                    toolStripStatusLabelConnectState2.Text = Strings.StateConnected;
                    toolStripStatusLabelConnectState2.ForeColor = Color.Black;
                }
                else
                {
                    toolStripStatusLabelConnectState2.Text = Strings.StateUnconnected;
                    toolStripStatusLabelConnectState2.ForeColor = Color.Red;
                }
            }
        }

        public LVEmsGlobal.ConnectionState GetConnectionState()
        {
            // Marshalled to the UI thread like SetConnectionState, so the state fields are read on
            // the thread that writes them.
            if (base.InvokeRequired)
            {
                GetConnectionStateThreadSafe d = new GetConnectionStateThreadSafe(GetConnectionState);

                return (LVEmsGlobal.ConnectionState)base.Invoke(d);
            }

            // Reports Connected only when both bridges are Connected. For example, bridge 1
            // Connected with bridge 2 in any other state gives NotConnected.
            if (connectionStateBridge1 == LVEmsGlobal.ConnectionState.Connected &&
                connectionStateBridge2 == LVEmsGlobal.ConnectionState.Connected)
            {
                return LVEmsGlobal.ConnectionState.Connected;
            }
            else
            {
                return LVEmsGlobal.ConnectionState.NotConnected;
            }
        }

        public void SetModule9063DualIndex(Int32 index)
        {
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;
            IFactory acqFactory     = hvdcModule.AcqFactory;
            GalroTixSettings Settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;

            // Mirrors SetModule9063Index for the second controller. The controller is assigned
            // before UpdateStatusBar, so the second serial number and its label come from the new
            // controller.
            moduleDualEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), index);

            module9063DualIndex = index;

            Settings.SetModule9063DualIndex(module9063DualIndex);

            //----------------------------
            UpdateStatusBar();
            //----------------------------
        }

        public void ReconnectHvdc()
        {
            // The function-changed flag is set before StartStop becomes STOP, so it is already set
            // when the stop is applied.
            SettingsHvdc.FctChanged = true;
            settings["StartStop"].Value = Settings.StartStopStatus.STOP;
        }

        public void AvailablePackages(Int32[] packages9063, Int32 packages8960)
        {
            SettingsHvdc.SetPackages(packages9063);
        }

        public void RaiseError(LVEmsGlobal.ErrorType error)
        {
        }

        public void ShowScada()
        {
            // Switches to the SCADA view: hides the diagram and meters, saves the settings panel's
            // dock state before auto-hiding it, and shows the SCADA panel.
            diagramPanel.Hide();

            dockPanelMeters.Hide();

            settingsDockState = settingsPanel.DockState;
            settingsPanel.DockState = DockState.DockRightAutoHide;

            scadaPanel.Show(dockPanel, DockState.Document);
            // scadaView is set before SelectStartOrStopMeter, so continuous refresh is started for
            // the SCADA view.
            scadaView = true;

            SelectStartOrStopMeter();
        }

        public void ShowNormal()
        {
            // Reverses ShowScada. OnLoad also calls this before Initialize, while settingsPanel is
            // still null, hence the null check below.
            scadaPanel.Hide();

            diagramPanel.Show(dockPanel, DockState.Document);

            dockPanelMeters.Show();
            
            if (settingsPanel != null)
            {
                settingsPanel.DockState = settingsDockState;
            }

            // scadaView is cleared before SelectStartOrStopMeter, so refresh follows the start
            // state and function type again. The meter layout is recomputed after dockPanelMeters
            // is shown again.
            scadaView = false;
            hvdcGraphic.UpdateKnobsAndMetersPosition();

            SelectStartOrStopMeter();
        }

        #endregion
        #region Methodes Protected
        //------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // timerRefresh is not part of components, so it is disposed here on its own, which
                // also stops its ticks.
                timerRefresh.Dispose();
            }
            base.Dispose(disposing);
        }

        protected void OnSettingsChanged(object sender, EventArgs args)
        {
            // The cast to SettingEventArgs holds for the four subscriptions made in the
            // constructor. Every case ends by deciding again whether continuous refresh should
            // run.
            switch (((Settings.SettingEventArgs)args).Setting.Name)
            {
				case "HvdcType":
					SelectStartOrStopMeter();
				break;
                case "StartStop":
					SelectStartOrStopMeter();
            		break;

                case "ControlInput":
                {
					// Manual and continuous refresh menus are disabled under knob control and
					// enabled for any other control input.
					if (((ControlInputEnum)((Settings.SettingEventArgs)args).Setting.Value) == ControlInputEnum.KNOB)
					{
						viewRefreshMenu.Enabled = false;
						viewContinuousRefreshMenu.Enabled = false;
					}
					else
					{
						viewRefreshMenu.Enabled = true;
						viewContinuousRefreshMenu.Enabled = true;
					}
					SelectStartOrStopMeter();
		    		break;
				}

				case "CommandInput":
					SelectStartOrStopMeter();
				break;
            }
        }

		protected override void Initialize()
		{
			//----------------------
			// Device panel.

			settingsPanel = new GalroTixSettingsPanel ();
            // Needs moduleEms to be set already, because the panel gets its serial number; that is
            // why OnLoad fetches the controllers first. This override does not call base, and the
            // constructor's base.Initialize call runs the base version, not this one.
            settingsPanel.SetSerialNumber(moduleEms.GetModuleSerialNumber());
			settingsPanel.DockAreas = DockAreas.DockBottom | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.Float;
			settingsPanel.InitGrid (settings);
			settingsPanel.Show(dockPanel, DockState.DockRight);

			// With the docking panel, a value above 1 is read as a width in pixels rather than as
			// a fraction.
			dockPanel.DockRightPortion = 380;

			hvdcGraphic.Activate();
		}

		protected override void OnMenuItemClick(object sender, EventArgs e)
		{
			// The event carries the string id that idProvider assigned to the item in
			// InitializeComponent.
			string menuId = ((LVModuleMenuEventArgs)e).Id;
			ProcessCommand(menuId);
		}

		protected override void OnMenuPopUp(object sender, EventArgs e)
		{
			string menuId = ((LVModuleMenuEventArgs)e).Id;

			switch (menuId)
			{
				case "View":
				{
					// When the View menu opens, the Settings check mark is synced with the panel's
					// visibility. ShowHvdcSettingsPanel reads that mark to choose between showing
					// and hiding the panel.
					settingsMenu.Checked = !HvdcSettingsPanel.IsHidden;
					break;
				}
			}
		}

		#endregion
		#region Methodes Wrapper

		private void OnLoad(object sender, EventArgs e)
		{
            // Runs in order: fetch both controllers for the current indices, create the diagram
            // and SCADA panels, show the normal view, open the thyristors on both controllers,
            // then Initialize, which needs moduleEms. The connections and schematic forms are
            // created last and stay null until then.
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;

            // Get ref on the EMS module.
            IFactory acqFactory = hvdcModule.AcqFactory;

            moduleEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
            moduleDualEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063DualIndex);

            diagramPanel = new GalroTixDiagramPanel();
            diagramPanel.DockAreas = DockAreas.Document;

            scadaPanel = new GalroTixScadaPanel();
            scadaPanel.DockAreas = DockAreas.Document;

            ShowNormal();

            moduleEms.OpenThyristors();
            moduleDualEms.OpenThyristors();

            Initialize();

            connectionsForm = new GalroTixConnectionsForm();
            schematicForm   = new GalroTixSchematicForm();
		}

		private void OnClosing (object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Fetches both controllers for the current indices again, returns activation and focus
			// to the host window, stops the run, saves all settings, and finally closes the
			// thyristors on both controllers.
			GalroTixSettings Settings = ((GalroTixModuleForm)GalroTix.GetApp().MainForm).SettingsHvdc;
            GalroTixModule hvdcModule = GalroTix.GetApp().Module;


            // Get ref on the EMS module.
            IFactory acqFactory = hvdcModule.AcqFactory;

            moduleEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063Index);
            moduleDualEms = (IEmsDaiController)acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), module9063DualIndex);

            IntPtr p = GalroTix.GetApp().GetWndParent();			
            Win32.SetActiveWindow (p.ToInt32());
			Win32.SetFocus(GalroTix.GetApp().GetWndParent().ToInt32());

			//-----------------------
			// Stops the application.
			Settings["StartStop"].Value = RaltaLia.Settings.StartStopStatus.STOP;

			//-----------------------
			// Backups settings.
			Settings.WriteAllSettings();

            moduleEms.CloseThyristors();
            moduleDualEms.CloseThyristors();
		}

        private void OnRefreshTick(object sender, System.EventArgs e)
        {
            // The timer has no synchronizing object, so this runs on a thread-pool thread every
            // 500 ms. It writes RefreshScadaMeters in the SCADA view and Refresh otherwise.
            if (scadaView)
            {
                settings.WriteSetting("RefreshScadaMeters");
            }
            else
            {
                settings.WriteSetting("Refresh");
            }
        }

		#endregion
        #region Methodes Privees
        //------------------------------------------------

		private void ProcessCommand(string id)
		{
            // The ids are the strings idProvider set in InitializeComponent. Unknown ids are only
            // written to the trace output.
            switch (id)
            {
                case "File.Close":
                    Close();
                    break;

                case "View.Settings":
                    ShowHvdcSettingsPanel();
                    break;

                case "View.ZoomIn":
                    DiagramPanel.ZoomIn();
                    break;

                case "View.ZoomOut":
                    DiagramPanel.ZoomOut();
                    break;

                case "View.Refresh":
                    // A single refresh first stops continuous refresh, so both check marks are
                    // cleared and only this one write happens.
                    StopContinuousRefresh();
                    settings.WriteSetting("Refresh");
                    break;

                case "View.ContinuousRefresh":
                    // Toggles on the menu check mark, which StartContinuousRefresh and
                    // StopContinuousRefresh keep in step with the timer.
                    if (viewContinuousRefreshMenu.Checked)
                    {
                        StopContinuousRefresh();
                    }
                    else
                    {
                        StartContinuousRefresh();
                    }
                    break;

                case "Help.Contents":
                    MessageBox.Show(
                        Strings.LKEY_131,
                        Strings.LKEY_130,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    break;

                default:
                    Trace.WriteLine("OnMenuItemClick - Id de menu invalide : " + id);
                    break;
            }
        }

        private void ShowHvdcSettingsPanel ()
        {
            // Treats the Settings check mark, as refreshed by OnMenuPopUp, as the current
            // visibility. If it is checked, the panel is hidden; if it is unchecked, the panel is
            // shown.
            if (!settingsMenu.Checked)
            {
                if (settingsPanel == null)
                {
                    settingsPanel = new GalroTixSettingsPanel();
                }
                else
                {
                    settingsPanel.Show();
                }
            }
            else
            {
                settingsPanel.Hide();
            }
        }

        private void StartContinuousRefresh()
        {
            // Keeps the menu check mark, the meter panel's button and the timer in step.
            viewContinuousRefreshMenu.Checked = true;
            hvdcGraphic.ContRefreshButton.Checked = true;
            timerRefresh.Start();
        }

        private void StopContinuousRefresh()
        {
            // The timer is stopped first, then both check marks are cleared.
            timerRefresh.Stop();
            viewContinuousRefreshMenu.Checked = false;
            hvdcGraphic.ContRefreshButton.Checked = false;
        }

		private void AddRecord(ref ArrayList data, string text, string obj)
		{
			string instrument = GalroTix.GetApp().GetType().Name;
			LVRecordData RecordData = new LVRecordData();
		
			// Converts text with Convert.ToSingle under the current culture and records 0 if the
			// conversion throws. For example, "12.5" gives 12.5 and a non-numeric string gives 0.
			float val = 0;
			try
			{
				val = System.Convert.ToSingle(obj);
			}
			catch
			{
				val = 0;
			}
			RecordData = new LVRecordData(instrument, text, val);
			data.Add(RecordData);
		}

		private void SelectStartOrStopMeter()
		{
			FunctionType hvdcType = ((FunctionType)settings["HvdcType"].Value);
			Settings.StartStopStatus startStopStatus = ((Settings.StartStopStatus)settings["StartStop"].Value);
			ControlInputEnum controlInputStatus = ((ControlInputEnum)settings["ControlInput"].Value);
			CommandInputEnum commandInputStatus = ((CommandInputEnum)settings["CommandInput"].Value);
            
            // Outside SCADA, continuous refresh runs only when started in M167_1; every
            // other case stops it.
            if (scadaView)
            {
                // In the SCADA view, refresh runs whatever the start state or function type.
                StartContinuousRefresh();
            }
            else
            {
                if (startStopStatus == Settings.StartStopStatus.START)
                {
                    if (hvdcType == FunctionType.M167_1)
                    {
                        // Starts continuous refresh.
                        StartContinuousRefresh();
                    }
                    else
                    {
                        // Stops continuous refresh.
                        StopContinuousRefresh();
                    }
                }
                else
                {
                    // Stops continuous refresh.
                    StopContinuousRefresh();
                }
            }
		}

        private void UpdateStatusBar()
        {
            FunctionType hvdcType = ((FunctionType)settings["HvdcType"].Value);

            // Stores serialNumber for SetConnectionState to match against and sets the primary
            // label to connected. Later SetConnectionState calls overwrite that label.
            serialNumber = moduleEms.GetModuleSerialNumber();

            toolStripStatusLabelSerialNumber.Text = Strings.SerialNumberPrefix + serialNumber;
            toolStripStatusLabelConnectState.Text = Strings.StateConnected;
            toolStripStatusLabelConnectState.ForeColor = Color.Black;

            // With no second controller, both of its labels are emptied and serialNumber2 keeps
            // its previous value.
            if (moduleDualEms == null)
            {
                toolStripStatusLabelSerialNumber2.Text = "";
                toolStripStatusLabelConnectState2.Text = "";
                return;
            }

            serialNumber2 = moduleDualEms.GetModuleSerialNumber();
            toolStripStatusLabelSerialNumber2.Text = Strings.SerialNumberPrefix2 + serialNumber2;

            toolStripStatusLabelConnectState2.Text = Strings.StateConnected;
            toolStripStatusLabelConnectState2.ForeColor = Color.Black;
        }

        #endregion

        private void GalroTixModuleForm_Activated(object sender, EventArgs e)
        {
            Win32.SetWindowPos((UInt32)(Int32)Handle, -2, 50, 50, 0, 0, 0x43);
        }

        private void GalroTixModuleForm_Deactivate(object sender, EventArgs e)
        {
            // The two calls run in this order, first with -1 and then with -2, so the window ends
            // with the same insert-after value that Activated applies.
            Win32.SetWindowPos((UInt32)(Int32)Handle, -1, 50, 50, 0, 0, 0x43);
            Win32.SetWindowPos((UInt32)(Int32)Handle, -2, 50, 50, 0, 0, 0x43);
        }

        /// <summary>
        /// Builds the menus, the status strip and the two docking panels. Each menu item gets a
        /// string id through idProvider, which ProcessCommand switches on, and a translation id
        /// through languageProvider. The Load and Closing handlers are hooked at the end.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin1 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin1 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient1 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient autoHideStripSkin1TabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPanelSkin1DockPaneStripSkin = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPanelSkin1DockPaneStripSkinGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinGradientTabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient2 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinGradientTabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPanelSkin1DockPaneStripSkinToolWindowGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinToolWindowGradientTabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient3 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveTabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelSkin dockPanelSkin2 = new WeifenLuo.WinFormsUI.Docking.DockPanelSkin();
            WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin autoHideStripSkin2 = new WeifenLuo.WinFormsUI.Docking.AutoHideStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient7 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient autoHideStripSkin2TabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin dockPanelSkin2DockPaneStripSkin = new WeifenLuo.WinFormsUI.Docking.DockPaneStripSkin();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient dockPanelSkin2DockPaneStripSkinGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinGradientTabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient8 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinGradientTabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient dockPanelSkin2DockPaneStripSkinToolWindowGradient = new WeifenLuo.WinFormsUI.Docking.DockPaneStripToolWindowGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinToolWindowGradientTabGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.DockPanelGradient dockPanelGradient9 = new WeifenLuo.WinFormsUI.Docking.DockPanelGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            WeifenLuo.WinFormsUI.Docking.TabGradient dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveTabGradient1 = new WeifenLuo.WinFormsUI.Docking.TabGradient();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GalroTixModuleForm));
            this.mainMenu = new RaltaLia.Windows.Forms.LVModuleMenu();
            this.idProvider = new RaltaLia.Windows.Forms.LVIdPropertyProvider(this.components);
            this.fileCloseMenu = new System.Windows.Forms.MenuItem();
            this.settingsMenu = new System.Windows.Forms.MenuItem();
            this.contentsMenu = new System.Windows.Forms.MenuItem();
            this.viewMenu = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuZoomIn = new System.Windows.Forms.MenuItem();
            this.menuZoomOut = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.viewRefreshMenu = new System.Windows.Forms.MenuItem();
            this.viewContinuousRefreshMenu = new System.Windows.Forms.MenuItem();
            this.fileMenu = new System.Windows.Forms.MenuItem();
            this.helpMenu = new System.Windows.Forms.MenuItem();
            this.languageProvider = new RaltaLia.Windows.Forms.LVLanguagePropertyProvider(this.components);
            this.toolStripStatusLabelSerialNumber = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelConnectState = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelSerialNumber2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelConnectState2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.dockPanelMeters = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.dockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.IdProvider = this.idProvider;
            this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileMenu,
            this.viewMenu,
            this.helpMenu});
            // 
            // idProvider.IdPropertyProvider
            // 
            this.idProvider.SetId(this.fileCloseMenu, "File.Close");
            this.fileCloseMenu.Index = 0;
            this.fileCloseMenu.Text = "&Close";
            this.languageProvider.SetTranslationID(this.fileCloseMenu, "LKEY_111");
            // 
            // settingsMenu
            // 
            this.settingsMenu.Checked = true;
            this.idProvider.SetId(this.settingsMenu, "View.Settings");
            this.settingsMenu.Index = 0;
            this.settingsMenu.Text = "&Settings";
            this.languageProvider.SetTranslationID(this.settingsMenu, "LKEY_113");
            // 
            // idProvider.IdPropertyProvider
            // 
            this.idProvider.SetId(this.contentsMenu, "Help.Contents");
            this.contentsMenu.Index = 0;
            this.contentsMenu.Text = "&Contents and Index...";
            this.languageProvider.SetTranslationID(this.contentsMenu, "LKEY_115");
            // 
            // viewMenu
            // 
            this.idProvider.SetId(this.viewMenu, "View");
            this.viewMenu.Index = 1;
            this.viewMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.settingsMenu,
            this.menuItem3,
            this.menuZoomIn,
            this.menuZoomOut,
            this.menuItem4,
            this.viewRefreshMenu,
            this.viewContinuousRefreshMenu});
            this.viewMenu.Text = "&View";
            this.languageProvider.SetTranslationID(this.viewMenu, "LKEY_112");
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 1;
            this.menuItem3.Text = "-";
            // 
            // idProvider.IdPropertyProvider
            // 
            this.idProvider.SetId(this.menuZoomIn, "View.ZoomIn");
            this.menuZoomIn.Index = 2;
            this.menuZoomIn.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
            this.menuZoomIn.Text = "Zoom-In";
            this.languageProvider.SetTranslationID(this.menuZoomIn, "MenuZoomIn");
            // 
            // idProvider.IdPropertyProvider
            // 
            this.idProvider.SetId(this.menuZoomOut, "View.ZoomOut");
            this.menuZoomOut.Index = 3;
            this.menuZoomOut.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.menuZoomOut.Text = "Zoom-Out";
            this.languageProvider.SetTranslationID(this.menuZoomOut, "MenuZoomOut");
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 4;
            this.menuItem4.Text = "-";
            // 
            // viewRefreshMenu
            // 
            this.viewRefreshMenu.Enabled = false;
            this.idProvider.SetId(this.viewRefreshMenu, "View.Refresh");
            this.viewRefreshMenu.Index = 5;
            this.viewRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.viewRefreshMenu.Text = "&Refresh";
            this.languageProvider.SetTranslationID(this.viewRefreshMenu, "MenuRefresh");
            // 
            // viewContinuousRefreshMenu
            // 
            this.viewContinuousRefreshMenu.Enabled = false;
            this.idProvider.SetId(this.viewContinuousRefreshMenu, "View.ContinuousRefresh");
            this.viewContinuousRefreshMenu.Index = 6;
            this.viewContinuousRefreshMenu.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.viewContinuousRefreshMenu.Text = "&Continuous Refresh";
            this.languageProvider.SetTranslationID(this.viewContinuousRefreshMenu, "MenuContinuousRefresh");
            // 
            // fileMenu
            // 
            this.fileMenu.Index = 0;
            this.fileMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.fileCloseMenu});
            this.fileMenu.Text = "&File";
            this.languageProvider.SetTranslationID(this.fileMenu, "LKEY_110");
            // 
            // helpMenu
            // 
            this.helpMenu.Index = 2;
            this.helpMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.contentsMenu});
            this.helpMenu.Text = "&Help";
            this.languageProvider.SetTranslationID(this.helpMenu, "LKEY_114");
            // 
            // toolStripStatusLabelSerialNumber
            // 
            this.toolStripStatusLabelSerialNumber.Name = "toolStripStatusLabelSerialNumber";
            this.toolStripStatusLabelSerialNumber.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelSerialNumber.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabelConnectState
            // 
            this.toolStripStatusLabelConnectState.Name = "toolStripStatusLabelConnectState";
            this.toolStripStatusLabelConnectState.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelConnectState.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabelSerialNumber2
            // 
            this.toolStripStatusLabelSerialNumber2.Name = "toolStripStatusLabelSerialNumber2";
            this.toolStripStatusLabelSerialNumber2.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelSerialNumber2.Text = "toolStripStatusLabel1";
            // 
            // toolStripStatusLabelConnectState2
            // 
            this.toolStripStatusLabelConnectState2.Name = "toolStripStatusLabelConnectState2";
            this.toolStripStatusLabelConnectState2.Size = new System.Drawing.Size(118, 17);
            this.toolStripStatusLabelConnectState2.Text = "toolStripStatusLabel2";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelSerialNumber,
            this.toolStripStatusLabelConnectState,
            this.toolStripStatusLabelSerialNumber2,
            this.toolStripStatusLabelConnectState2});
            this.statusStrip.Location = new System.Drawing.Point(0, 654);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(854, 22);
            this.statusStrip.TabIndex = 5;
            this.statusStrip.Text = "statusStrip1";
            // 
            // dockPanelMeters
            // 
            this.dockPanelMeters.ActiveAutoHideContent = null;
            this.dockPanelMeters.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dockPanelMeters.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dockPanelMeters.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanelMeters.DockTabStatusDocument = false;
            this.dockPanelMeters.DockTabStatusToolWindow = false;
            this.dockPanelMeters.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanelMeters.Location = new System.Drawing.Point(0, 464);
            this.dockPanelMeters.Name = "dockPanelMeters";
            this.dockPanelMeters.Size = new System.Drawing.Size(854, 190);
            dockPanelGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin1.DockStripGradient = dockPanelGradient1;
            autoHideStripSkin1TabGradient.EndColor = System.Drawing.SystemColors.Control;
            autoHideStripSkin1TabGradient.StartColor = System.Drawing.SystemColors.Control;
            autoHideStripSkin1TabGradient.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin1.TabGradient = autoHideStripSkin1TabGradient;
            dockPanelSkin1.AutoHideStripSkin = autoHideStripSkin1;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient.EndColor = System.Drawing.SystemColors.ControlLightLight;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient.StartColor = System.Drawing.SystemColors.ControlLightLight;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin1DockPaneStripSkinGradient.ActiveTabGradient = dockPanelSkin1DockPaneStripSkinGradientTabGradient;
            dockPanelGradient2.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient2.StartColor = System.Drawing.SystemColors.Control;
            dockPanelSkin1DockPaneStripSkinGradient.DockStripGradient = dockPanelGradient2;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin1DockPaneStripSkinGradientTabGradient1.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin1DockPaneStripSkinGradient.InactiveTabGradient = dockPanelSkin1DockPaneStripSkinGradientTabGradient1;
            dockPanelSkin1DockPaneStripSkin.DocumentGradient = dockPanelSkin1DockPaneStripSkinGradient;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient.EndColor = System.Drawing.SystemColors.ActiveCaption;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPanelSkin1DockPaneStripSkinToolWindowGradient.ActiveCaptionGradient = dockPanelSkin1DockPaneStripSkinToolWindowGradientActiveCaptionGradient;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientTabGradient.EndColor = System.Drawing.SystemColors.Control;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientTabGradient.StartColor = System.Drawing.SystemColors.Control;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientTabGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin1DockPaneStripSkinToolWindowGradient.ActiveTabGradient = dockPanelSkin1DockPaneStripSkinToolWindowGradientTabGradient;
            dockPanelGradient3.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient3.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin1DockPaneStripSkinToolWindowGradient.DockStripGradient = dockPanelGradient3;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin1DockPaneStripSkinToolWindowGradient.InactiveCaptionGradient = dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveCaptionGradient;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveTabGradient1.EndColor = System.Drawing.Color.Transparent;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveTabGradient1.StartColor = System.Drawing.Color.Transparent;
            dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveTabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPanelSkin1DockPaneStripSkinToolWindowGradient.InactiveTabGradient = dockPanelSkin1DockPaneStripSkinToolWindowGradientInactiveTabGradient1;
            dockPanelSkin1DockPaneStripSkin.ToolWindowGradient = dockPanelSkin1DockPaneStripSkinToolWindowGradient;
            dockPanelSkin1.DockPaneStripSkin = dockPanelSkin1DockPaneStripSkin;
            this.dockPanelMeters.Skin = dockPanelSkin1;
            this.dockPanelMeters.TabIndex = 1;
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            this.dockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this.dockPanel.DockTabStatusDocument = false;
            this.dockPanel.DockTabStatusToolWindow = false;
            this.dockPanel.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingWindow;
            this.dockPanel.Location = new System.Drawing.Point(0, 0);
            this.dockPanel.Name = "dockPanel";
            this.dockPanel.Size = new System.Drawing.Size(854, 464);
            dockPanelGradient7.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient7.StartColor = System.Drawing.SystemColors.ControlLight;
            autoHideStripSkin2.DockStripGradient = dockPanelGradient7;
            autoHideStripSkin2TabGradient.EndColor = System.Drawing.SystemColors.Control;
            autoHideStripSkin2TabGradient.StartColor = System.Drawing.SystemColors.Control;
            autoHideStripSkin2TabGradient.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            autoHideStripSkin2.TabGradient = autoHideStripSkin2TabGradient;
            dockPanelSkin2.AutoHideStripSkin = autoHideStripSkin2;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient.EndColor = System.Drawing.SystemColors.ControlLightLight;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient.StartColor = System.Drawing.SystemColors.ControlLightLight;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin2DockPaneStripSkinGradient.ActiveTabGradient = dockPanelSkin2DockPaneStripSkinGradientTabGradient;
            dockPanelGradient8.EndColor = System.Drawing.SystemColors.Control;
            dockPanelGradient8.StartColor = System.Drawing.SystemColors.Control;
            dockPanelSkin2DockPaneStripSkinGradient.DockStripGradient = dockPanelGradient8;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient1.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient1.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin2DockPaneStripSkinGradientTabGradient1.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin2DockPaneStripSkinGradient.InactiveTabGradient = dockPanelSkin2DockPaneStripSkinGradientTabGradient1;
            dockPanelSkin2DockPaneStripSkin.DocumentGradient = dockPanelSkin2DockPaneStripSkinGradient;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient.EndColor = System.Drawing.SystemColors.ActiveCaption;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient.StartColor = System.Drawing.SystemColors.GradientActiveCaption;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient.TextColor = System.Drawing.SystemColors.ActiveCaptionText;
            dockPanelSkin2DockPaneStripSkinToolWindowGradient.ActiveCaptionGradient = dockPanelSkin2DockPaneStripSkinToolWindowGradientActiveCaptionGradient;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientTabGradient.EndColor = System.Drawing.SystemColors.Control;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientTabGradient.StartColor = System.Drawing.SystemColors.Control;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientTabGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin2DockPaneStripSkinToolWindowGradient.ActiveTabGradient = dockPanelSkin2DockPaneStripSkinToolWindowGradientTabGradient;
            dockPanelGradient9.EndColor = System.Drawing.SystemColors.ControlLight;
            dockPanelGradient9.StartColor = System.Drawing.SystemColors.ControlLight;
            dockPanelSkin2DockPaneStripSkinToolWindowGradient.DockStripGradient = dockPanelGradient9;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.EndColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.StartColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient.TextColor = System.Drawing.SystemColors.ControlText;
            dockPanelSkin2DockPaneStripSkinToolWindowGradient.InactiveCaptionGradient = dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveCaptionGradient;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveTabGradient1.EndColor = System.Drawing.Color.Transparent;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveTabGradient1.StartColor = System.Drawing.Color.Transparent;
            dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveTabGradient1.TextColor = System.Drawing.SystemColors.ControlDarkDark;
            dockPanelSkin2DockPaneStripSkinToolWindowGradient.InactiveTabGradient = dockPanelSkin2DockPaneStripSkinToolWindowGradientInactiveTabGradient1;
            dockPanelSkin2DockPaneStripSkin.ToolWindowGradient = dockPanelSkin2DockPaneStripSkinToolWindowGradient;
            dockPanelSkin2.DockPaneStripSkin = dockPanelSkin2DockPaneStripSkin;
            this.dockPanel.Skin = dockPanelSkin2;
            this.dockPanel.TabIndex = 0;
            // 
            // GalroTixModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(854, 676);
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.dockPanelMeters);
            this.Controls.Add(this.statusStrip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu;
            this.MinimumSize = new System.Drawing.Size(16, 415);
            this.Name = "GalroTixModuleForm";
            this.mHelpProvider.SetShowHelp(this, true);
            this.ShowInTaskbar = false;
            this.Text = "HVDC";
            this.languageProvider.SetTranslationID(this, "LKEY_120");
            this.Closing += new System.ComponentModel.CancelEventHandler(this.OnClosing);
            this.Load += new System.EventHandler(this.OnLoad);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
