/*
 * Holds the operator settings of a two-bridge thyristor instrument and pushes each change to one
 * or two acquisition controllers, looked up by a primary and a dual module index. A change to a
 * subscribed setting runs OnSettingsChanged, which first sends the value through WriteSetting and
 * then adjusts the form: allowed values, read-only flags, visibility, categories and the two
 * graphic knobs. Choosing a function type rebuilds the settings and starts a one-second timer that
 * locks Start/Stop while input 4 is off range E4. WriteAllSettings replays the hardware-bound
 * settings, and SetPackages forces the rectifier type first.
 */
using RaltaLia.Settings;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using RaltaLia.Instruments.GalroTix.Resources.Translation;

using System;
using System.Collections;
using System.ComponentModel;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using RaltaLia;
using System.Globalization;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.GalroTix
{
	/// <summary>
	/// Summary description for GalroTixSettings.
	/// </summary>
	public class GalroTixSettings : Setting
	{
		#region Attributes
		/// <summary>
		/// Group ordering values passed to TranslationAttribute and ChangeCategory: function
		/// selection 4, function settings 3, bridge 1 2 and bridge 2 1. UpdateControlType and
		/// UpdateInterface move entries between groups by passing one of these together with the
		/// matching category key.
		/// </summary>
		public const int FunctionSelectionOrder = 4;
		public const int FunctionSettingsOrder = 3;
		public const int Bridge1Order = 2;
		public const int Bridge2Order = 1;

        private const float FEEDBACK_MAX_I4_MAX_HIGH = 40;	// Range E4 upper limit from SCADA interface
        /// <summary>
        /// Divisor used by WriteSetting and WriteCommand to turn a command level into a percentage
        /// of it. For example, a command of 2 becomes 2 * 100 / 4 = 50, and 1.5 becomes 37.5.
        /// </summary>
        private const float FEEDBACK_MAX_I4_MAX_LOW = 4;	// Range E4 lower limit from SCADA interface
        private const float FEEDBACK_MAX_I4_MIN = 0;		// Range E4 minimum meter value from SCADA interface

		/// <summary>
		/// Backing fields for bridge 1 and the shared settings. Each starting value matches the
		/// DefaultValue attribute on its property, so a fresh instance and a reset grid agree.
		/// </summary>
		private FunctionType hvdcType = FunctionType.W_RECTIFIER;
		private float startTime = 0;
		private float stopTime = 0;
		private float firingAngle = 180;
		private QState q1 = QState.OFF;
		private QState q2 = QState.OFF;
		private QState q3 = QState.OFF;
		private QState q4 = QState.OFF;
		private QState q5 = QState.OFF;
		private QState q6 = QState.OFF;
		private StartStopStatus startStop = StartStopStatus.STOP;
		private ControlInputEnum controlInput = ControlInputEnum.KNOB;
		private ArcCosineState arcCosine = ArcCosineState.ON;
		private CommandInputEnum commandInput = CommandInputEnum.KNOB;
		private float command = 0;
		private int inverterLimit = 165;
		private int cutOffFreq = 20;
		/// <summary>
		/// Built and wired in the constructor but not started there. It is started only from the
		/// HvdcType branch of OnSettingsChanged, and each tick stops it and starts it again when
		/// the tick is done.
		/// </summary>
		private System.Timers.Timer rangeTimer;
		private float kp = 0.2F;
		private float ki = 10;
		/// <summary>
		/// Set by a function type change or through FctChanged. The first tick that finds input 4
		/// off E4 clears it, so the range prompt or request fires once each time the flag is set.
		/// </summary>
		private bool fctChanged = false;
		/// <summary>
		/// Factory instance indexes of the primary and dual controllers. Both start at 0, and while
		/// they are equal every bridge 2 path in WriteSetting and WriteCommand is skipped, so only
		/// the primary controller is driven.
		/// </summary>
		private int module9063Index = 0;
		private int module9063DualIndex = 0;
		/// <summary>
		/// True only when the last module reported by SetDAIOpened was the primary one. The range
		/// timer then asks the user before requesting range E4, instead of sending the request
		/// directly.
		/// </summary>
		private bool daiOpened = false;
		/// <summary>
		/// Chooses the base frequency in both RefreshScadaMeters paths. A value outside the four
		/// listed cases leaves the base frequency unset on that refresh.
		/// </summary>
		private ACNetwork acNetwork;

		/// <summary>
		/// Filled from the primary controller's serial number when W_RECTIFIER or M167_1 is
		/// selected; the property is read-only in the grid.
		/// </summary>
		private string bridge1SN = "";

        // BRIDGE 2 
		private string bridge2SN = "";
		/// <summary>
		/// Bridge 2 switch states. The constructor limits each to OFF, ON and CONTROLLED, and every
		/// function type change sets all six to CONTROLLED and editable.
		/// </summary>
		private QState bridge2Q1 = QState.OFF;
		private QState bridge2Q2 = QState.OFF;
		private QState bridge2Q3 = QState.OFF;
		private QState bridge2Q4 = QState.OFF;
		private QState bridge2Q5 = QState.OFF;
		private QState bridge2Q6 = QState.OFF;
		private float bridge2FiringAngle = 180;
		/// <summary>
		/// Mode shared by both bridges. It decides how Bridge2FiringAngle follows FiringAngle,
		/// which bridge WriteCommand reduces by DeltaI, and which knobs and selectors are shown.
		/// </summary>
		private ControlTypeEnum controlType = ControlTypeEnum.POSITION_RECTIFIER;
		private ControlInputEnum bridge2ControlInput = ControlInputEnum.KNOB;
		private ArcCosineState bridge2ArcCosine = ArcCosineState.ON;
		private CommandInputEnum bridge2CommandInput = CommandInputEnum.KNOB;
		private float bridge2Command = 0;
		private int bridge2InverterLimit = 165;
		private float bridge2Kp = 0.2f;
		private float bridge2Ki = 10;
		private int bridge2CutOffFreq = 20;
		/// <summary>
		/// Amount WriteCommand subtracts from the command for one of the two bridges under M167_1.
		/// With Command 2 and DeltaI 0.05 the reduced bridge gets (2 - 0.05) * 100 / 4 = 48.75.
		/// </summary>
		private float deltaI = 0.05f;
		#endregion


        #region Constructors
		/// <summary>
		/// Constructor.
		/// </summary>
		public GalroTixSettings()
			: base()
		{
			// Routes every setting that must reach the hardware or the form through
			// OnSettingsChanged. The strings must match the property names exactly, since
			// WriteSetting and OnSettingsChanged switch on args.Setting.PropertyName. Names not
			// subscribed here, such as Refresh and RefreshScadaMeters, reach WriteSetting only
			// through a direct call.
			this["HvdcType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			
			this["Q1"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Q2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Q3"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Q4"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Q5"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Q6"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["StartStop"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            this["ControlType"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Bridge1SN"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge 1 serial number
			this["Bridge2SN"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge 2 serial number

            this["Bridge2Q1"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor P1, channel 1
			this["Bridge2Q2"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor P2, channel 2
			this["Bridge2Q3"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor P3, channel 3
			this["Bridge2Q4"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor N1, channel 4
			this["Bridge2Q5"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor N2, channel 5
			this["Bridge2Q6"].SettingsChanged += new SettingsHandler(OnSettingsChanged);		// Bridge output thyristor N3, channel 6

            this["FiringAngle"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["StartTime"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["StopTime"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Bridge2ControlInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Bridge2FiringAngle"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

			this["ControlInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["ArcCosine"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["CommandInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Command"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Kp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["Ki"].SettingsChanged += new SettingsHandler(OnSettingsChanged);
			this["CutOffFreq"].SettingsChanged += new SettingsHandler(OnSettingsChanged);			
			this["InverterLimit"].SettingsChanged += new SettingsHandler(OnSettingsChanged);

            this["Bridge2CommandInput"].SettingsChanged += new SettingsHandler(OnSettingsChanged);	// Bridge 2 command input type
			this["Bridge2Command"].SettingsChanged += new SettingsHandler(OnSettingsChanged);   	// Bridge 2 command input level
			this["Bridge2ArcCosine"].SettingsChanged += new SettingsHandler(OnSettingsChanged);   	// Bridge 2 arc cosine function ON or OFF
			this["Bridge2InverterLimit"].SettingsChanged += new SettingsHandler(OnSettingsChanged);	// Bridge 2 inverter mode limit
			this["Bridge2Kp"].SettingsChanged += new SettingsHandler(OnSettingsChanged);   			// Bridge 2 proportional gain (KP)
			this["Bridge2Ki"].SettingsChanged += new SettingsHandler(OnSettingsChanged);   			// Bridge 2 integration gain (KI)
			this["Bridge2CutOffFreq"].SettingsChanged += new SettingsHandler(OnSettingsChanged);	// Bridge 2 cutoff frequency (FC)			


			this["DeltaI"].SettingsChanged += new SettingsHandler(OnSettingsChanged);			

			// Bridge 1 control input starts with knob, DC current and SCADA. UpdateControlType
			// narrows it to the knob alone in the two linked rectifier modes and restores all
			// three in position rectifier mode.
			this["ControlInput"].AllowedEnumValues = new object[] {
																	  ControlInputEnum.KNOB,
																	  ControlInputEnum.IDC, 
																	  ControlInputEnum.SCADA 
																  };
			// setting Q1
			this["Bridge2Q1"].AllowedEnumValues = new object[] {
																 QState.OFF,
																 QState.ON, 
																 QState.CONTROLLED 
															 };
			// setting Q2
			this["Bridge2Q2"].AllowedEnumValues = new object[] {
																   QState.OFF,
																   QState.ON, 
																   QState.CONTROLLED 
															   };
			// setting Q3
			this["Bridge2Q3"].AllowedEnumValues = new object[] {
																   QState.OFF,
																   QState.ON, 
																   QState.CONTROLLED 
															   };
			// setting Q4
			this["Bridge2Q4"].AllowedEnumValues = new object[] {
																   QState.OFF,
																   QState.ON, 
																   QState.CONTROLLED 
															   };
			// setting Q5
			this["Bridge2Q5"].AllowedEnumValues = new object[] {
																   QState.OFF,
																   QState.ON, 
																   QState.CONTROLLED 
															   };
			// setting Q6
			this["Bridge2Q6"].AllowedEnumValues = new object[] {
																   QState.OFF,
																   QState.ON, 
																   QState.CONTROLLED 
															   };
         
			// Ticks every 1000 ms once started. The HvdcType handler assigns the form as
			// SynchronizingObject before the first Start, so the handler can touch the form and
			// the settings.
			rangeTimer = new System.Timers.Timer();
			rangeTimer.Elapsed += new ElapsedEventHandler(OnTimerRange);
			rangeTimer.Interval = 1000;
		}
		#endregion

		#region Bridge 1 Properties

		/// <summary>
		/// Function selection. A change drives the full rebuild in OnSettingsChanged and the
		/// controller type programming in WriteSetting, on both controllers when two are in use.
		/// </summary>
		[DefaultValue(FunctionType.W_RECTIFIER)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.FunctionSelectionOrder, "LKEY_124", "LKEY_123")]
		public FunctionType HvdcType
		{
			#region Getter
			get
			{
				return this.hvdcType;
			}
			#endregion

			#region Setter
			set
			{
				this.hvdcType = value;
			}
			#endregion
		}


		[DefaultValue(ControlTypeEnum.POSITION_RECTIFIER)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.FunctionSettingsOrder, "FunctionSettings", "ControlType")]
		public ControlTypeEnum ControlType
		{
			#region Getter
			get
			{
				return this.controlType;
			}
			#endregion

			#region Setter
			set
			{
				this.controlType = value;
			}
			#endregion
		}

		/// <summary>
		/// Read-only in the grid; the value comes from GetModuleSerialNumber on the primary
		/// controller.
		/// </summary>
		[DefaultValue("")]
		[Browsable(true)]
		[ReadOnly(true)]
		[TypeConverter(typeof(string))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge1Order, "DBBridge1FunctionSettings", "Bridge1SerialNumber")]
		public string Bridge1SN
		{
			#region Getter
			get
			{
				return this.bridge1SN;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge1SN = value;
			}
			#endregion
		}

		/// <summary>
		/// Bridge 1 control source. Under W_RECTIFIER only the knob choice shows the firing angle
		/// knob; CCV_CCC forces it to knob.
		/// </summary>
		[DefaultValue(ControlInputEnum.KNOB)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "ControlInput")]
		public ControlInputEnum ControlInput
		{
			#region Getter
			get
			{
				return this.controlInput;
			}
			#endregion

			#region Setter
			set
			{
				this.controlInput = value;
			}
			#endregion
		}

		/// <summary>
		/// Knob, SCADA or DC current; M167_1 removes the DC current choice. Under M167_1 with the
		/// knob selected, the first graphic knob drives Command.
		/// </summary>
		[DefaultValue(CommandInputEnum.KNOB)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "CommandInput")]
		public CommandInputEnum CommandInput
		{
			#region Getter
			get
			{
				return this.commandInput;
			}
			#endregion

			#region Setter
			set
			{
				this.commandInput = value;
			}
			#endregion
		}

		/// <summary>
		/// Validated from 0 to 100 with steps of 5 and 1. Under M167_1 with knob input,
		/// UpdateKnobSetting narrows its top to 2 with steps of 0.1 and 0.02 and two decimals.
		/// </summary>
		[DefaultValue((float)0)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)100, "0", false)]
		[Step((float)5, (float)1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "CommandA")]
		public float Command
		{
			#region Getter
			get
			{
				return this.command;
			}
			#endregion

			#region Setter
			set
			{
				this.command = value;
			}
			#endregion
		}


		/// <summary>
		/// Validated from 90 to 180 in steps of 5 and 1, and sent unchanged to the primary
		/// controller.
		/// </summary>
		[DefaultValue(165)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Validation(typeof(int), 90, 180, "0", false)]
		[Step(5, 1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "InverterLimit")]
		public int InverterLimit
		{
			#region Getter
			get
			{
				return this.inverterLimit;
			}
			#endregion

			#region Setter
			set
			{
				this.inverterLimit = value;
			}
			#endregion
		}


		/// <summary>
		/// Cast to the thyristor library's enum and sent to the primary controller's arc cosine
		/// switch.
		/// </summary>
		[DefaultValue(ArcCosineState.ON)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "ArcCosine")]
		public ArcCosineState ArcCosine
		{
			#region Getter
			get
			{
				return this.arcCosine;
			}
			#endregion

			#region Setter
			set
			{
				this.arcCosine = value;
			}
			#endregion
		}


		/// <summary>
		/// From 0 to 180 with one decimal. A change also moves the first knob and, in the linked
		/// rectifier modes and under CCV_CCC, sets Bridge2FiringAngle.
		/// </summary>
		[DefaultValue((float)180)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)180, "0.0", false)]
		[Step((float)10, (float)1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "FiringAngle")]
		public float FiringAngle
		{
			#region Getter
			get
			{
				return this.firingAngle;
			}
			#endregion

			#region Setter
			set
			{
				this.firingAngle = value;
			}
			#endregion
		}


		/// <summary>
		/// Proportional gain from 0 to 10, sent to the primary controller.
		/// </summary>
		[DefaultValue((float)0.2)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)10, "0.00", false)]
		[Step((float)1, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "Kp")]
		public float Kp
		{
			#region Getter
			get
			{
				return this.kp;
			}
			#endregion

			#region Setter
			set
			{
				this.kp = value;
			}
			#endregion
		}

		/// <summary>
		/// Integral gain from 0 to 200, sent to the primary controller.
		/// </summary>
		[DefaultValue((float)10)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)200, "0.00", false)]
		[Step((float)1, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "Ki")]
		public float Ki
		{
			#region Getter
			get
			{
				return this.ki;
			}
			#endregion

			#region Setter
			set
			{
				this.ki = value;
			}
			#endregion
		}		

		/// <summary>
		/// From 10 to 100, sent to the primary controller through SetThyristorFC.
		/// </summary>
		[DefaultValue(20)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Validation(typeof(int), 10, 100, "0", false)]
		[Step(100, 1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "CutOffFreq")]
		public int CutOffFreq
		{
			#region Getter
			get
			{
				return this.cutOffFreq;
			}
			#endregion

			#region Setter
			set
			{
				this.cutOffFreq = value;
			}
			#endregion
		}

		/// <summary>
		/// From 0 to 100, sent to the primary controller and, when two distinct controllers are
		/// set, to the dual one as well.
		/// </summary>
		[DefaultValue((float)0)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)100, "0.0", false)]
		[Step((float)10, (float)1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "StartTime")]
		public float StartTime
		{
			#region Getter
			get
			{
				return this.startTime;
			}
			#endregion

			#region Setter
			set
			{
				this.startTime = value;
			}
			#endregion
		}

		/// <summary>
		/// Same range and routing as StartTime: primary controller, plus the dual one when the
		/// indexes differ.
		/// </summary>
		[DefaultValue((float)0)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)100, "0.0", false)]
		[Step((float)10, (float)1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "StopTime")]
		public float StopTime
		{
			#region Getter
			get
			{
				return this.stopTime;
			}
			#endregion

			#region Setter
			set
			{
				this.stopTime = value;
			}
			#endregion
		}

		/// <summary>
		/// Bridge 1 switches are declared in the order Q1, Q4, Q2, Q5, Q3, Q6, pairing each P
		/// output with its N output: Q1 and Q4 on output 1, Q2 and Q5 on output 2, Q3 and Q6 on
		/// output 3, as mapped in WriteSetting.
		/// </summary>
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ1")]
		public QState Q1
		{
			#region Getter
			get
			{
				return this.q1;
			}
			#endregion

			#region Setter
			set
			{
				this.q1 = value;
			}
			#endregion
		}
		
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ4")]
		public QState Q4
		{
			#region Getter
			get
			{
				return this.q4;
			}
			#endregion

			#region Setter
			set
			{
				this.q4 = value;
			}
			#endregion
		}
		
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ2")]
		public QState Q2
		{
			#region Getter
			get
			{
				return this.q2;
			}
			#endregion

			#region Setter
			set
			{
				this.q2 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ5")]
		public QState Q5
		{
			#region Getter
			get
			{
				return this.q5;
			}
			#endregion

			#region Setter
			set
			{
				this.q5 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ3")]
		public QState Q3
		{
			#region Getter
			get
			{
				return this.q3;
			}
			#endregion

			#region Setter
			set
			{
				this.q3 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", Bridge1Order, "DBBridge1FunctionSettings", "SettingQ6")]
		public QState Q6
		{
			#region Getter
			get
			{
				return this.q6;
			}
			#endregion

			#region Setter
			set
			{
				this.q6 = value;
			}
			#endregion
		}

		#endregion

		#region Bridge 2 Properties
		
		/// <summary>
		/// Read-only; filled from the dual controller's serial number when W_RECTIFIER or M167_1 is
		/// selected.
		/// </summary>
		[DefaultValue("")]
		[Browsable(true)]
		[ReadOnly(true)]
		[TypeConverter(typeof(string))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "Bridge2SerialNumber")]
		public string Bridge2SN
		{
			#region Getter
			get
			{
				return this.bridge2SN;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2SN = value;
			}
			#endregion
		}

		/// <summary>
		/// Set to knob by CCV_CCC and by position rectifier mode, and hidden in the linked modes,
		/// where bridge 2's angle is derived from bridge 1.
		/// </summary>
		[DefaultValue(ControlInputEnum.KNOB)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "ControlInput")]
		public ControlInputEnum Bridge2ControlInput
		{
			#region Getter
			get
			{
				return this.bridge2ControlInput;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2ControlInput = value;
			}
			#endregion
		}

		/// <summary>
		/// In RECTIFIER_A and under CCV_CCC it copies FiringAngle; in RECTIFIER_I it mirrors it, so
		/// a bridge 1 angle of 30 gives 150.
		/// </summary>
		[DefaultValue((float)180)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)180, "0.0", false)]
		[Step((float)10, (float)1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "FiringAngle")]
		public float Bridge2FiringAngle
		{
			#region Getter
			get
			{
				return this.bridge2FiringAngle;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2FiringAngle = value;
			}
			#endregion
		}

		/// <summary>
		/// Shown only under M167_1 in position rectifier mode; M167_1 limits it to knob and SCADA.
		/// </summary>
		[DefaultValue(CommandInputEnum.KNOB)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "CommandInput")]
		public CommandInputEnum Bridge2CommandInput
		{
			#region Getter
			get
			{
				return this.bridge2CommandInput;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2CommandInput = value;
			}
			#endregion
		}

		/// <summary>
		/// Validated from 0 to 2 with 0.1 steps. WriteSetting scales it for the dual controller
		/// under every function type, so 1.5 becomes 1.5 * 100 / 4 = 37.5.
		/// </summary>
		[DefaultValue((float)0)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)2, "0.0", false)]
		[Step((float)0.1, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "CommandA")]
		public float Bridge2Command
		{
			#region Getter
			get
			{
				return this.bridge2Command;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Command = value;
			}
			#endregion
		}


		/// <summary>
		/// Same 90 to 180 range as InverterLimit, sent to the dual controller only.
		/// </summary>
		[DefaultValue(165)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Validation(typeof(int), 90, 180, "0", false)]
		[Step(5, 1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "InverterLimit")]
		public int Bridge2InverterLimit
		{
			#region Getter
			get
			{
				return this.bridge2InverterLimit;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2InverterLimit = value;
			}
			#endregion
		}


		/// <summary>
		/// Sent to the dual controller's arc cosine switch only when two distinct controllers are
		/// set.
		/// </summary>
		[DefaultValue(ArcCosineState.ON)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "ArcCosine")]
		public ArcCosineState Bridge2ArcCosine
		{
			#region Getter
			get
			{
				return this.bridge2ArcCosine;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2ArcCosine = value;
			}
			#endregion
		}


		/// <summary>
		/// Same range as Kp, sent to the dual controller only.
		/// </summary>
		[DefaultValue((float)0.2)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)10, "0.00", false)]
		[Step((float)1, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "Kp")]
		public float Bridge2Kp
		{
			#region Getter
			get
			{
				return this.bridge2Kp;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Kp = value;
			}
			#endregion
		}

		/// <summary>
		/// Same range as Ki, sent to the dual controller only.
		/// </summary>
		[DefaultValue((float)10)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)200, "0.00", false)]
		[Step((float)1, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "Ki")]
		public float Bridge2Ki
		{
			#region Getter
			get
			{
				return this.bridge2Ki;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Ki = value;
			}
			#endregion
		}

		/// <summary>
		/// Same range as CutOffFreq, sent to the dual controller through SetThyristorFC.
		/// </summary>
		[DefaultValue(20)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(IntTypeConverter))]
		[Validation(typeof(int), 10, 100, "0", false)]
		[Step(100, 1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "CutOffFreq")]
		public int Bridge2CutOffFreq
		{
			#region Getter
			get
			{
				return this.bridge2CutOffFreq;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2CutOffFreq = value;
			}
			#endregion
		}

		/// <summary>
		/// Bridge 2 switches map to the same outputs as bridge 1 but are written only to the dual
		/// controller, so with one controller they have no hardware effect.
		/// </summary>
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ1")]
		public QState Bridge2Q1
		{
			#region Getter
			get
			{
				return this.bridge2Q1;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q1 = value;
			}
			#endregion
		}
		
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ4")]
		public QState Bridge2Q4
		{
			#region Getter
			get
			{
				return this.bridge2Q4;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q4 = value;
			}
			#endregion
		}
		
		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ2")]
		public QState Bridge2Q2
		{
			#region Getter
			get
			{
				return this.bridge2Q2;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q2 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ5")]
		public QState Bridge2Q5
		{
			#region Getter
			get
			{
				return this.bridge2Q5;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q5 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ3")]
		public QState Bridge2Q3
		{
			#region Getter
			get
			{
				return this.bridge2Q3;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q3 = value;
			}
			#endregion
		}

		[DefaultValue(QState.OFF)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", GalroTixSettings.Bridge2Order, "DBBridge2FunctionSettings", "SettingQ6")]
		public QState Bridge2Q6
		{
			#region Getter
			get
			{
				return this.bridge2Q6;
			}
			#endregion

			#region Setter
			set
			{
				this.bridge2Q6 = value;
			}
			#endregion
		}
		
		#endregion

		#region Miscellaneous Properties

		/// <summary>
		/// From 0 to 0.5. It is shown only under M167_1 outside position rectifier mode, and a
		/// change resends the command through WriteCommand.
		/// </summary>
		[DefaultValue((float)0.05)]
		[Browsable(true)]
		[ReadOnly(false)]
		[TypeConverter(typeof(FloatTypeConverter))]
		[Validation(typeof(float), (float)0, (float)0.5, "0.00", false)]
		[Step((float)0.02, (float)0.1)]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "DeltaI")]
		public float DeltaI
		{
			#region Getter
			get
			{
				return this.deltaI;
			}
			#endregion

			#region Setter
			set
			{
				this.deltaI = value;
			}
			#endregion
		}

		/// <summary>
		/// Forced to STOP on every function type change and by the range timer while input 4 is off
		/// E4; the timer also makes it read-only until E4 is seen again.
		/// </summary>
		[DefaultValue(StartStopStatus.STOP)]
		[Browsable(true)]
		[ReadOnly(false)]
		[System.ComponentModel.TypeConverter(typeof(EnumerationConverter))]
		[Localizable(true)]
		[TranslationAttribute("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", FunctionSettingsOrder, "FunctionSettings", "LKEY_129")]
		public StartStopStatus StartStop
		{
			#region Getter
			get
			{
				return this.startStop;
			}
			#endregion
			
			#region Setter
			set
			{
				this.startStop = value;
			}
			#endregion
		}

		/// <summary>
		/// Write-only. Setting it true makes the next range timer tick that finds input 4 off E4
		/// ask for, or send, the range change.
		/// </summary>
		public bool FctChanged
		{
			set
			{
				this.fctChanged = value;
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Write a setting.
		/// </summary>
		/// <param name="name">The name of the setting to write.</param>
		public override void WriteSetting(string name)
		{
			// Resolves the form and both controllers again on each call, through the application
			// module and the factory, so index changes take effect on the next write. Values are
			// read from the setting entries and cast to the thyristor library's enums.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory;
            IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;
			IEmsDaiController daiControllerDual = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063DualIndex) as IEmsDaiController;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;
			ControlTypeEnum controlType = (ControlTypeEnum)this["ControlType"].Value;
			ErrorType error = ErrorType.NONE_ERROR;
			#region StartStop
			// START maps to true and any other status to false. With only one controller index,
			// only the primary controller is switched.
			if (name == "StartStop")
			{				
				if (module9063Index != module9063DualIndex)
				{
					// Under M167_1, if Meter1 reads below Meter2 the primary controller is
					// switched first, otherwise the dual one, with a 5 ms blocking pause in
					// between. Other types switch both controllers back to back.
					if (hvdcType == FunctionType.M167_1)
					{
						if (lvForm.HvdcGraphicPanel.Meter1.Value < lvForm.HvdcGraphicPanel.Meter2.Value)
						{
                            daiController.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
							System.Threading.Thread.Sleep(5);
							daiControllerDual.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
						}
						else
						{
							daiControllerDual.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
							System.Threading.Thread.Sleep(5);
                            daiController.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
						}
					}
					else
					{
                        daiController.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
						daiControllerDual.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
					}
				}
				else
				{
                    daiController.SetThyristorPower((StartStopStatus)this["StartStop"].Value == StartStopStatus.START ? true : false);
				} 
			}
			#endregion
			#region Command
			// Command, ControlType and DeltaI all change the scaled command value, so each one
			// resends it through WriteCommand to one or both controllers.
			if (name == "Command" || name == "ControlType" || name == "DeltaI")
			{
				// send command
				WriteCommand();
			}			

			#endregion
			switch (name)
			{
				// M167_1 also selects I2 feedback with a feedback maximum of 1. W_RECTIFIER and
				// CCV_CCC are both programmed on the controller as the W_RECTIFIER type.
				case "HvdcType":
					if (hvdcType == FunctionType.M167_1)
					{
                        daiController.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.M167_1);
						daiController.SetThyristorFeedback(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FeedbackEnum.I2);
						daiController.SetThyristorFeedbackMax(1);
					}
					else if (hvdcType == FunctionType.W_RECTIFIER)
					{
                        daiController.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.W_RECTIFIER);
					}
					else if  (hvdcType == FunctionType.CCV_CCC)
					{
                        daiController.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.W_RECTIFIER);
					}
					break;
				case "FiringAngle":
					    daiController.SetThyristorFiringAngle((float)this["FiringAngle"].Value);
					break;
				case "StartTime":
					    daiController.SetThyristorStartTime((float)this["StartTime"].Value);					
					break;
				case "StopTime":
                        daiController.SetThyristorStopTime((float)this["StopTime"].Value);
					break;
				// Each bridge 1 switch goes to one controller output: Q1 to 1P, Q4 to 1N, Q2 to
				// 2P, Q5 to 2N, Q3 to 3P and Q6 to 3N.
				case "Q1":
					if ((QState)this["Q1"].Value != QState.OFF && (QState)this["Q4"].Value == QState.ON)
					{
						daiController.SetThyristorOutput1P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q1"].Value);				
					}
					else if ((QState)this["Q1"].Value == QState.ON && (QState)this["Q4"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput1P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q1"].Value);			
					}
					else
					{
						daiController.SetThyristorOutput1P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q1"].Value);			
					}
					break;
				case "Q4":
					if ((QState)this["Q4"].Value != QState.OFF && (QState)this["Q1"].Value == QState.ON)
					{
						daiController.SetThyristorOutput1N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q4"].Value);						
					}
					else if ((QState)this["Q4"].Value == QState.ON && (QState)this["Q1"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput1N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q4"].Value);						
					}
					else
					{
						daiController.SetThyristorOutput1N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q4"].Value);						
					}
					break;
				case "Q2":
					if ((QState)this["Q2"].Value != QState.OFF && (QState)this["Q5"].Value == QState.ON)
					{
						daiController.SetThyristorOutput2P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q2"].Value);						
					}
					else if ((QState)this["Q2"].Value == QState.ON && (QState)this["Q5"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput2P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q2"].Value);						
					}
					else
					{
						daiController.SetThyristorOutput2P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q2"].Value);						
					}
					break;
				case "Q5":
					if ((QState)this["Q5"].Value != QState.OFF && (QState)this["Q2"].Value == QState.ON)
					{
						daiController.SetThyristorOutput2N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q5"].Value);                        
					}
					else if ((QState)this["Q5"].Value == QState.ON && (QState)this["Q2"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput2N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q5"].Value);                        
					}
					else
					{
						daiController.SetThyristorOutput2N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q5"].Value);                        
					}
					break;
				case "Q3":
					if ((QState)this["Q3"].Value != QState.OFF && (QState)this["Q6"].Value == QState.ON)
					{
						daiController.SetThyristorOutput3P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q3"].Value);                        
					}
					else if ((QState)this["Q3"].Value == QState.ON && (QState)this["Q6"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput3P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q3"].Value);                       
					}
					else
					{
						daiController.SetThyristorOutput3P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q3"].Value);                        
					}
					break;
				case "Q6":
					if ((QState)this["Q6"].Value != QState.OFF && (QState)this["Q3"].Value == QState.ON)
					{
						daiController.SetThyristorOutput3N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q6"].Value);                        
					}
					else if ((QState)this["Q6"].Value == QState.ON && (QState)this["Q3"].Value != QState.OFF)
					{
						daiController.SetThyristorOutput3N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q6"].Value);                        
					}
					else
					{
						daiController.SetThyristorOutput3N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Q6"].Value);                        
					}
					break;
				// The enum values are cast straight to the thyristor library's control input type.
				case "ControlInput":
                    daiController.SetThyristorControlInput((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.ControlInputEnum)this["ControlInput"].Value);
					break;
				case "ArcCosine":
					daiController.SetThyristorArcCosine((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.ArcCosineState)this["ArcCosine"].Value);					
					break;
				case "CommandInput":
					daiController.SetThyristorCommandInput((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.CommandInputEnum)this["CommandInput"].Value);					
					break;
				case "InverterLimit":
					daiController.SetThyristorInverterLimit((int)this["InverterLimit"].Value);
					break;
				case "CutOffFreq":
					daiController.SetThyristorFC((int)this["CutOffFreq"].Value);
					break;
				case "Kp":
					daiController.SetThyristorKp((float)this["Kp"].Value);
					break;
				case "Ki":
                    daiController.SetThyristorKi((float)this["Ki"].Value);
					break;

				#region RefreshScadaMeters
				// Not among the subscribed names, so this runs only on a direct call to
				// WriteSetting.
				case "Refresh":
					daiController.RefreshThyristor();
					break;
				// Assigns one input per metering channel of the primary controller: 0 VDC, 1 I4, 2
				// IDC and 3 I2, refilling one list between calls. It then sets 2048 samples per
				// input over 8 cycles, sets the base frequency from acNetwork, passes false to
				// SetStartMeteringAcq and refreshes.
				case "RefreshScadaMeters":
					ArrayList inputs = new ArrayList();
					inputs.Add((Input)Input.VDC);
					daiController.SetMeteringInputs(0, inputs);
					inputs.Clear();
					inputs.Add((Input)Input.I4);
					daiController.SetMeteringInputs(1, inputs);
					inputs.Clear();
					inputs.Add((Input)Input.IDC);
					daiController.SetMeteringInputs(2, inputs);
					inputs.Clear();
					inputs.Add((Input)Input.I2);
					daiController.SetMeteringInputs(3, inputs);
					daiController.SetNbSamplePerInput(2048);
					daiController.SetNbCycles(8);
					// Both 60 Hz networks give 60 and both 50 Hz networks give 50 on channel 0.
					switch(acNetwork)
					{
						case ACNetwork.HZ_60_BYPASS_TRANSORMER:
						case ACNetwork.HZ_60_FULL_TRANSFORMER:
							daiController.SetBaseFrequency(0, 60);
							break;
						case ACNetwork.HZ_50_BYPASS_TRANSFORMER:
						case ACNetwork.HZ_50_SIMULATED_TRANSFORMER:
							daiController.SetBaseFrequency(0, 50);
							break;
					}
					daiController.SetStartMeteringAcq(false);
					daiController.RefreshThyristor();
					break;
				#endregion
				default:
					break;
			}

			#region Bridge 2 Properties

			// Bridge 2 settings, plus the shared type, timing and refresh names, go to the dual
			// controller only when its index differs from the primary's; otherwise they are
			// dropped here.
			if((module9063Index != module9063DualIndex) && (name == "HvdcType" || 	name == "StartTime" || 	name == "StopTime" || 
				name == "Bridge2CommandInput" || 	name == "Bridge2InverterLimit" || 	name == "Bridge2Command" ||
				name == "Bridge2ArcCosine" ||
				name == "Bridge2ControlInput" || 	name == "Bridge2FiringAngle" || 	name == "Bridge2Kp" || 	name == "Bridge2Ki" || 
				name == "Bridge2CutOffFreq" || 	name == "Bridge2Q1" || 	name == "Bridge2Q2" || 	name == "Bridge2Q3" || 
				name == "Bridge2Q4" || 	name == "Bridge2Q5" || 	name == "Bridge2Q6" || 	name == "Refresh" || 	name == "RefreshScadaMeters"))
			{
              switch (name)
                {
                    // Programs the dual controller the same way as the primary: M167_1 with I2
                    // feedback and maximum 1, both other types as W_RECTIFIER.
                    case "HvdcType":
					    if (hvdcType == FunctionType.M167_1)
					    {
						    daiControllerDual.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.M167_1);
						    daiControllerDual.SetThyristorFeedback(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FeedbackEnum.I2);
						    daiControllerDual.SetThyristorFeedbackMax(1);
					    }
					    else if (hvdcType == FunctionType.W_RECTIFIER)
					    {
						    daiControllerDual.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.W_RECTIFIER);
					    }
					    else if (hvdcType == FunctionType.CCV_CCC)
					    {
						    daiControllerDual.SetThyristorType(RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.FunctionType.W_RECTIFIER);
					    }
                        break;
				    case "StartTime":
					    daiControllerDual.SetThyristorStartTime((float)this["StartTime"].Value);
                        break;
				    case "StopTime":
					    daiControllerDual.SetThyristorStopTime((float)this["StopTime"].Value);
                        break;
				    case "Bridge2CommandInput":
						    daiControllerDual.SetThyristorCommandInput((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.CommandInputEnum)this["Bridge2CommandInput"].Value);
                        break;
                    case "Bridge2InverterLimit":
								daiControllerDual.SetThyristorInverterLimit((int)this["Bridge2InverterLimit"].Value);
                        break;
				    // Unlike Command, this is scaled whatever the function type. For example, 1.5
				    // is sent as 1.5 * 100 / 4 = 37.5.
				    case "Bridge2Command":
					    daiControllerDual.SetThyristorCommand((float)this["Bridge2Command"].Value * 100 / FEEDBACK_MAX_I4_MAX_LOW);
					    break;
				    case "Bridge2ArcCosine":
					    daiControllerDual.SetThyristorArcCosine((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.ArcCosineState)this["Bridge2ArcCosine"].Value);					
					    break;
				    case "Bridge2ControlInput":

						    daiControllerDual.SetThyristorControlInput((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.ControlInputEnum)this["Bridge2ControlInput"].Value);
                        break;
                    case "Bridge2FiringAngle":
					    daiControllerDual.SetThyristorFiringAngle((float)this["Bridge2FiringAngle"].Value);
                        break;
                    case "Bridge2Kp":
					    daiControllerDual.SetThyristorKp((float)this["Bridge2Kp"].Value);
                        break;
                    case "Bridge2Ki":
					    daiControllerDual.SetThyristorKi((float)this["Bridge2Ki"].Value);
                        break;
                    case "Bridge2CutOffFreq":
					    daiControllerDual.SetThyristorFC((int)this["Bridge2CutOffFreq"].Value);
                        break;
                    // The outputs match bridge 1: Q1 1P, Q2 2P, Q3 3P, Q4 1N, Q5 2N and Q6 3N.
                    case "Bridge2Q1":
					    daiControllerDual.SetThyristorOutput1P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q1"].Value);
				        break;
				    case "Bridge2Q2":
					    daiControllerDual.SetThyristorOutput2P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q2"].Value);					
					    break;
				    case "Bridge2Q3":
					    daiControllerDual.SetThyristorOutput3P((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q3"].Value);
                        break;
				    case "Bridge2Q4":
					    daiControllerDual.SetThyristorOutput1N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q4"].Value);
                        break;
				    case "Bridge2Q5":
					    daiControllerDual.SetThyristorOutput2N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q5"].Value);				
					    break;
				    case "Bridge2Q6":
					daiControllerDual.SetThyristorOutput3N((RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor.QState)this["Bridge2Q6"].Value);					
					break;
				#region RefreshScadaMeters
				// The dual controller is refreshed only under M167_1; the primary one is refreshed
				// in the first switch.
				case "Refresh":
					if (hvdcType == FunctionType.M167_1)
					{
						daiControllerDual.RefreshThyristor();
					}				
					break;
				// Only channels 0 and 1, VDC and I4, are assigned on the dual controller; the
				// sample count, cycles and frequency match the primary.
				case "RefreshScadaMeters":
					ArrayList inputs = new ArrayList();
					inputs.Add((Input)Input.VDC);
					daiControllerDual.SetMeteringInputs(0, inputs);
					inputs.Clear();
					inputs.Add((Input)Input.I4);
					daiControllerDual.SetMeteringInputs(1, inputs);
					daiControllerDual.SetNbSamplePerInput(2048);
					daiControllerDual.SetNbCycles(8);
					switch(acNetwork)
					{
						case ACNetwork.HZ_60_BYPASS_TRANSORMER:
						case ACNetwork.HZ_60_FULL_TRANSFORMER:
							daiControllerDual.SetBaseFrequency(0, 60);
							break;
						case ACNetwork.HZ_50_BYPASS_TRANSFORMER:
						case ACNetwork.HZ_50_SIMULATED_TRANSFORMER:
							daiControllerDual.SetBaseFrequency(0, 50);
							break;
					}
					daiControllerDual.SetStartMeteringAcq(false);
					daiControllerDual.RefreshThyristor();
					break;
				#endregion
				default:
					break;
			}
			}
			#endregion

			if (error != ErrorType.NONE_ERROR)
			{
				lvForm.RaiseError(error);
			}
		}




		/// <summary>
		/// Sends the command level. Under M167_1 it is scaled to a percentage of 4, and DeltaI is
		/// taken off for one bridge: the primary in INVERTER mode, the dual in RECTIFIER mode. With
		/// Command 2 and DeltaI 0.05 in INVERTER mode, the primary gets 48.75 and the dual gets 50.
		/// Other types send Command unscaled to the primary only.
		/// </summary>
		private void WriteCommand()
		{
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory;
			IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;
			IEmsDaiController daiControllerDual = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063DualIndex) as IEmsDaiController;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;
			ControlTypeEnum controlType = (ControlTypeEnum)this["ControlType"].Value;
			// in 4A you have a cable resistance that must be taking in account in the command value            
			if (hvdcType == FunctionType.M167_1)
			{
                if (controlType == ControlTypeEnum.INVERTER)
                {
                    daiController.SetThyristorCommand(((float)this["Command"].Value - (float)this["DeltaI"].Value) * 100 / FEEDBACK_MAX_I4_MAX_LOW);
                }
                else
                {
                    daiController.SetThyristorCommand((float)this["Command"].Value * 100 / FEEDBACK_MAX_I4_MAX_LOW);
                }					
			}
			else
			{
				daiController.SetThyristorCommand((float)this["Command"].Value);
			}
			
			// In position rectifier mode, and for types other than M167_1, the dual controller
			// receives nothing from here.
			if (module9063Index != module9063DualIndex)
			{
				if (hvdcType == FunctionType.M167_1)
				{
					if (controlType == ControlTypeEnum.INVERTER)
					{
						daiControllerDual.SetThyristorCommand((float)this["Command"].Value * 100 / FEEDBACK_MAX_I4_MAX_LOW);
					}
					else if (controlType == ControlTypeEnum.RECTIFIER)
					{
						daiControllerDual.SetThyristorCommand(((float)this["Command"].Value - (float)this["DeltaI"].Value) * 100 / FEEDBACK_MAX_I4_MAX_LOW);
					}
				}
			}
		}




		/// <summary>
		/// Write all settings.
		/// Used to send all at start time.
		/// </summary>
		public override void WriteAllSettings()
		{
			// Replays settings to the hardware by calling WriteSetting in a fixed order, StartStop
			// first. HvdcType, ControlType and DeltaI are not replayed, but Command still passes
			// through WriteCommand with the current type and DeltaI.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory as RaltaLia.AcqInterfaces.IFactory;
			IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;
			
			// path all setting
			this.WriteSetting("StartStop");
			this.WriteSetting("FiringAngle");
			this.WriteSetting("StartTime");
			this.WriteSetting("StopTime");
			this.WriteSetting("Q1");
			this.WriteSetting("Q2");
			this.WriteSetting("Q3");
			this.WriteSetting("Q4");
			this.WriteSetting("Q5");
			this.WriteSetting("Q6");
			this.WriteSetting("ControlInput");
			this.WriteSetting("ArcCosine");
			this.WriteSetting("CommandInput");
			this.WriteSetting("InverterLimit");
			this.WriteSetting("Command");
			this.WriteSetting("CutOffFreq");
			this.WriteSetting("Kp");
			this.WriteSetting("Ki");

			// With two distinct controller indexes these reach the dual controller; with one index
			// WriteSetting drops them.
			this.WriteSetting("Bridge2FiringAngle");
			this.WriteSetting("Bridge2Q1");
			this.WriteSetting("Bridge2Q2");
			this.WriteSetting("Bridge2Q3");
			this.WriteSetting("Bridge2Q4");
			this.WriteSetting("Bridge2Q5");
			this.WriteSetting("Bridge2Q6");
			this.WriteSetting("Bridge2ControlInput");
			this.WriteSetting("Bridge2CommandInput");
			this.WriteSetting("Bridge2ArcCosine");
			this.WriteSetting("Bridge2InverterLimit");
			this.WriteSetting("Bridge2Command");
			this.WriteSetting("Bridge2CutOffFreq");
			this.WriteSetting("Bridge2Kp");
			this.WriteSetting("Bridge2Ki");
		}

		/// <summary>
		/// Get packages to upload from module.
		/// </summary>
		public void SetPackages(int[] package)
		{
			// Sets the rectifier type, then replays all settings to the hardware.
			this["HvdcType"].Value = FunctionType.W_RECTIFIER;
			this.WriteAllSettings();
		}


		/// <summary>
		/// Writes look controllers up by these indexes at call time, so changing an index redirects
		/// later writes without any other step.
		/// </summary>
		public void SetModule9063Index(int index)
		{
			this.module9063Index = index;
		}

		public void SetModule9063DualIndex(int index)
		{
			this.module9063DualIndex = index;
		}

		/// <summary>
		/// Sets the flag only when the given index is the primary module's; an index for the dual
		/// module, or any other, clears it.
		/// </summary>
		public void SetDAIOpened(int moduleIndex)
		{
			this.daiOpened = (moduleIndex == this.module9063Index);
		}

		public void SetDAIClosed()
		{
			this.daiOpened = false;
		}


		public ACNetwork GetACNetwork()
		{
			return this.acNetwork;
		}

		/// <summary>
		/// Read at the next RefreshScadaMeters write; setting it sends nothing by itself.
		/// </summary>
		public void SetACNetwork(ACNetwork networkFreq)
		{
			this.acNetwork = networkFreq;
		}

		#endregion

		protected void OnSettingsChanged(object sender, SettingEventArgs args)
		{
			// Sends the changed value to the hardware first through WriteSetting, then updates the
			// form and any dependent settings for that name. Names without a case here only reach
			// the hardware.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory as RaltaLia.AcqInterfaces.IFactory;
			IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;
			IEmsDaiController daiControllerDual = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063DualIndex) as IEmsDaiController;
			
			//each time a setting change, refresh the dll
			this.WriteSetting(args.Setting.PropertyName);

			switch(args.Setting.PropertyName)
			{
				// The diagrams are redrawn, then UpdateControlType resets the linked values and
				// visibility before the two knob updates read them, and the knobs and meters are
				// repositioned last.
				case "ControlType":
					lvForm.DiagramPanel.UpdateDiagram();
					#region ScadaPanel
					lvForm.ScadaPanel.UpdateDiagram();
					#endregion
					this.UpdateControlType();
					this.UpdateKnobSetting();
					this.UpdateSecondKnobSetting();
					lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
					break;
				// Rebuilds the function from scratch: STOP, position rectifier mode, firing angle
				// 180, all twelve switches CONTROLLED and editable, then per-type extras, and
				// finally UpdateInterface for visibility and knobs.
				case "HvdcType":
					// The range check is paused while the function is rebuilt. It is restarted
					// only for the three known types, so any other type leaves it stopped. Its ticks
					// run on the form's thread, as they change the form and the settings.
					rangeTimer.SynchronizingObject = lvForm;
					rangeTimer.Stop();
					// Arms the one-time range prompt for the next tick that finds input 4 off E4.
					this.fctChanged = true;
					lvForm.DiagramPanel.UpdateDiagram();
					#region ScadaPanel
					lvForm.ScadaPanel.UpdateDiagram();
					#endregion
					// Operation is stopped before any other setting is changed.
					this["StartStop"].Value = StartStopStatus.STOP;
					// Default control type list; the M167_1 case below replaces it.
					this["ControlType"].AllowedEnumValues = new object[] {
																			  ControlTypeEnum.POSITION_RECTIFIER,
																			  ControlTypeEnum.RECTIFIER_A, 
																			  ControlTypeEnum.RECTIFIER_I 
																		  };
					this["ControlType"].Value = ControlTypeEnum.POSITION_RECTIFIER;
					this["FiringAngle"].ReadOnly = false;
					this["FiringAngle"].Value = 180F;
					// Bridge 1
					// setting Q1
					this["Q1"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };
					// setting Q2
					this["Q2"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };
					// setting Q3
					this["Q3"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };
					// setting Q4
					this["Q4"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };
					// setting Q5
					this["Q5"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };
					// setting Q6
					this["Q6"].AllowedEnumValues = new object[] {
																	 QState.OFF,
																	 QState.ON, 
																	 QState.CONTROLLED 
																 };

					// Default command input list; the M167_1 case below removes DC current.
					this["CommandInput"].AllowedEnumValues = new object[] {
						 CommandInputEnum.KNOB,
						 CommandInputEnum.SCADA, 
						 CommandInputEnum.IDC
					 };


					// Switches on the entry's value, which WriteSetting has already programmed
					// into the controllers.
					switch ((FunctionType)this["HvdcType"].Value)
					{
						case FunctionType.W_RECTIFIER:
							// Serial numbers are read from both controllers; with equal indexes
							// both lookups use the same index.
							this["Bridge1SN"].Value = daiController.GetModuleSerialNumber();
							this["Bridge2SN"].Value = daiControllerDual.GetModuleSerialNumber();
							// Bridge 1
							this["Q1"].Value = QState.CONTROLLED;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = QState.CONTROLLED;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = QState.CONTROLLED;
							this["Q3"].ReadOnly = false;

							this["Q4"].Value = QState.CONTROLLED;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = QState.CONTROLLED;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = QState.CONTROLLED;
							this["Q6"].ReadOnly = false;

							// Bridge 2
							this["Bridge2Q1"].Value = QState.CONTROLLED;
							this["Bridge2Q1"].ReadOnly = false;
							this["Bridge2Q2"].Value = QState.CONTROLLED;
							this["Bridge2Q2"].ReadOnly = false;
							this["Bridge2Q3"].Value = QState.CONTROLLED;
							this["Bridge2Q3"].ReadOnly = false;
							this["Bridge2Q4"].Value = QState.CONTROLLED;
							this["Bridge2Q4"].ReadOnly = false;
							this["Bridge2Q5"].Value = QState.CONTROLLED;
							this["Bridge2Q5"].ReadOnly = false;
							this["Bridge2Q6"].Value = QState.CONTROLLED;
							this["Bridge2Q6"].ReadOnly = false;
							this.rangeTimer.Start();
							break;
						case FunctionType.M167_1:
							this["Bridge1SN"].Value = daiController.GetModuleSerialNumber();
							this["Bridge2SN"].Value = daiControllerDual.GetModuleSerialNumber();
							this["ControlType"].AllowedEnumValues = new object[] {
								 ControlTypeEnum.POSITION_RECTIFIER, 
								 ControlTypeEnum.RECTIFIER, 
								 ControlTypeEnum.INVERTER
								};
							this["CommandInput"].AllowedEnumValues = new object[] {
								 CommandInputEnum.KNOB,
								 CommandInputEnum.SCADA
							 };
							// Command starts at 2, the top of the M167_1 knob range set by
							// UpdateKnobSetting.
							this["Command"].Value = 2f;
							// Bridge 1
							this["Q1"].Value = QState.CONTROLLED;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = QState.CONTROLLED;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = QState.CONTROLLED;
							this["Q3"].ReadOnly = false;

							this["Q4"].Value = QState.CONTROLLED;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = QState.CONTROLLED;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = QState.CONTROLLED;
							this["Q6"].ReadOnly = false;

							// Bridge 2
							this["Bridge2CommandInput"].AllowedEnumValues = new object[] {
								 CommandInputEnum.KNOB,
								 CommandInputEnum.SCADA
							 };							
							this["Bridge2Q1"].Value = QState.CONTROLLED;
							this["Bridge2Q1"].ReadOnly = false;
							this["Bridge2Q2"].Value = QState.CONTROLLED;
							this["Bridge2Q2"].ReadOnly = false;
							this["Bridge2Q3"].Value = QState.CONTROLLED;
							this["Bridge2Q3"].ReadOnly = false;
							this["Bridge2Q4"].Value = QState.CONTROLLED;
							this["Bridge2Q4"].ReadOnly = false;
							this["Bridge2Q5"].Value = QState.CONTROLLED;
							this["Bridge2Q5"].ReadOnly = false;
							this["Bridge2Q6"].Value = QState.CONTROLLED;
							this["Bridge2Q6"].ReadOnly = false;
							this.rangeTimer.Start();
							break;
						case FunctionType.CCV_CCC:
							// CCV_CCC forces knob control on both bridges and reads no serial
							// numbers.
							this["ControlInput"].Value = ControlInputEnum.KNOB;
							this["Bridge2ControlInput"].Value = ControlInputEnum.KNOB;

							this["Q1"].Value = QState.CONTROLLED;
							this["Q1"].ReadOnly = false;
							this["Q2"].Value = QState.CONTROLLED;
							this["Q2"].ReadOnly = false;
							this["Q3"].Value = QState.CONTROLLED;
							this["Q3"].ReadOnly = false;

							this["Q4"].Value = QState.CONTROLLED;
							this["Q4"].ReadOnly = false;
							this["Q5"].Value = QState.CONTROLLED;
							this["Q5"].ReadOnly = false;
							this["Q6"].Value = QState.CONTROLLED;
							this["Q6"].ReadOnly = false;


							// Bridge 2
							this["Bridge2Q1"].Value = QState.CONTROLLED;
							this["Bridge2Q1"].ReadOnly = false;
							this["Bridge2Q2"].Value = QState.CONTROLLED;
							this["Bridge2Q2"].ReadOnly = false;
							this["Bridge2Q3"].Value = QState.CONTROLLED;
							this["Bridge2Q3"].ReadOnly = false;
							this["Bridge2Q4"].Value = QState.CONTROLLED;
							this["Bridge2Q4"].ReadOnly = false;
							this["Bridge2Q5"].Value = QState.CONTROLLED;
							this["Bridge2Q5"].ReadOnly = false;
							this["Bridge2Q6"].Value = QState.CONTROLLED;
							this["Bridge2Q6"].ReadOnly = false;
							this.rangeTimer.Start();
							break;
						// Any other type leaves the range timer stopped.
						default:
							break;
					}
					// Runs after the values are set so that visibility, groups and knobs match the
					// new function.
					UpdateInterface();
					break;
				// Keeps the first knob in step and, in linked modes, derives bridge 2: RECTIFIER_A
				// copies the angle, RECTIFIER_I mirrors it, so 30 gives 180 - 30 = 150, and
				// CCV_CCC copies it. Position rectifier mode and M167_1 leave bridge 2 alone.
				case "FiringAngle":
					lvForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["FiringAngle"].Value);
					
					if ((int)this["HvdcType"].Value == (int) FunctionType.W_RECTIFIER)
					{
						if ((int)this["ControlType"].Value == (int) ControlTypeEnum.RECTIFIER_A)
						{
							this["Bridge2FiringAngle"].Value = (float)this["FiringAngle"].Value; 
						}
						else if ((int)this["ControlType"].Value == (int) ControlTypeEnum.RECTIFIER_I)
						{
							this["Bridge2FiringAngle"].Value = 180 - (float)this["FiringAngle"].Value; 
						}
					}
					else if ((int)this["HvdcType"].Value == (int) FunctionType.CCV_CCC)
					{
						this["Bridge2FiringAngle"].Value = (float)this["FiringAngle"].Value;
					}
					break;
				// The first knob depends on the input source, so it is rebuilt, repositioned and
				// the panel redrawn.
				case "ControlInput":
					UpdateKnobSetting();
					lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
					lvForm.HvdcGraphicPanel.Refresh();
					break;
				case "CommandInput":
					UpdateKnobSetting();
					lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
					break;
				// Keeps the first knob showing the current command value.
				case "Command":
					lvForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["Command"].Value);							
					break;
				// The second knob depends on bridge 2's command input under M167_1, so it is
				// rebuilt.
				case "Bridge2CommandInput":
					UpdateSecondKnobSetting();
					lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
					break;
				case "Bridge2ControlInput":
					UpdateSecondKnobSetting();
					lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
					lvForm.HvdcGraphicPanel.Refresh();
					break;
				// Keeps the second knob showing bridge 2's angle, including values set by the
				// FiringAngle mirror.
				case "Bridge2FiringAngle":
					lvForm.HvdcGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Bridge2FiringAngle"].Value);
					break;
				case "Bridge2Command":
					lvForm.HvdcGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Bridge2Command"].Value);
					break;

				default:
					break;
			}
		}

		/// <summary>
		/// Resets the mode-dependent entries, then sets them for the current type and mode. Under
		/// W_RECTIFIER both angles go to 180, except in RECTIFIER_I where bridge 2 starts at 0,
		/// matching the mirror 180 - 180. Under M167_1, position rectifier mode shows both command
		/// input selectors; other modes show DeltaI and move Command into the function settings
		/// group with a rectifier label. CCV_CCC gets only the reset.
		/// </summary>
		private void UpdateControlType()
		{
			this["CommandInput"].Visible = false;
			this["Bridge2CommandInput"].Visible = false;
			this["DeltaI"].Visible = false;
			// Command is returned to the bridge 1 group with its default label before the M167_1
			// branch may move it.
			this["Command"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", GalroTixSettings.Bridge1Order);
			this["Command"].SetDisplayName(Strings.CommandA);
			switch ((FunctionType)this["HvdcType"].Value)
			{
				case FunctionType.W_RECTIFIER:
					if ((ControlTypeEnum)this["ControlType"].Value == ControlTypeEnum.POSITION_RECTIFIER)
					{
						// Position rectifier mode allows all three control inputs and shows bridge
						// 2's control input, set to knob.
						this["ControlInput"].AllowedEnumValues = new object[] { ControlInputEnum.KNOB, ControlInputEnum.IDC, ControlInputEnum.SCADA };						
						this["FiringAngle"].Value = 180F;
						this["Bridge2FiringAngle"].Value = 180F;
						this["Bridge2ControlInput"].Value = ControlInputEnum.KNOB;
						this["Bridge2ControlInput"].Visible = true;
					}
					else if ((ControlTypeEnum)this["ControlType"].Value == ControlTypeEnum.RECTIFIER_A)
					{
						// Linked mode A forces knob input on bridge 1 and hides bridge 2's input,
						// since bridge 2's angle is derived.
						this["ControlInput"].AllowedEnumValues = new object[] { ControlInputEnum.KNOB };
						this["ControlInput"].Value = ControlInputEnum.KNOB;
						this["FiringAngle"].Value = 180F;
						this["Bridge2FiringAngle"].Value = 180F;
						this["Bridge2ControlInput"].Visible = false;
					}
					else
					{
						// Any remaining mode is treated as RECTIFIER_I: knob only on bridge 1,
						// bridge 2 hidden and starting at 0.
						this["ControlInput"].AllowedEnumValues = new object[] { ControlInputEnum.KNOB };
						this["ControlInput"].Value = ControlInputEnum.KNOB;
						this["FiringAngle"].Value = 180F;
						this["Bridge2FiringAngle"].Value = 0F;
						this["Bridge2ControlInput"].Visible = false;
					}
					break;
				case FunctionType.M167_1:
					if ((ControlTypeEnum)this["ControlType"].Value == ControlTypeEnum.POSITION_RECTIFIER)
					{
						this["CommandInput"].Visible = true;
						this["Bridge2CommandInput"].Visible = true;
					}
					else
					{
						this["DeltaI"].Visible = true;
						this["Command"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", GalroTixSettings.FunctionSettingsOrder);
						this["Command"].SetDisplayName(Strings.RectifierCommandA);
					}
					break;
				default:
					break;
			}
		}


		/// <summary>
		/// Updates the interface regarding the function that was selected
		/// </summary>
		private void UpdateInterface()
		{
			// Hides every type-dependent entry, reshows and regroups those for the current type,
			// then calls UpdateControlType and the knob and button updates. The order matters:
			// UpdateControlType can override the visibility set below for CommandInput,
			// Bridge2CommandInput and Bridge2ControlInput.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory as RaltaLia.AcqInterfaces.IFactory;
			IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;
			IEmsDaiController daiControllerDual = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063DualIndex) as IEmsDaiController;
			
			#region Hiding all settings
			// FiringAngle, Command, their bridge 2 twins and DeltaI are not in this list; the knob
			// updates and UpdateControlType set their visibility.
			this["StartStop"].Visible = false;
			this["ControlType"].Visible = false;
			this["StartTime"].Visible = false;
			this["StopTime"].Visible = false;			
			this["ArcCosine"].Visible = false;
			this["Bridge1SN"].Visible = false;
			this["ControlInput"].Visible = false;						
			this["Q1"].Visible = false;
			this["Q2"].Visible = false;
			this["Q3"].Visible = false;
			this["Q4"].Visible = false;
			this["Q5"].Visible = false;
			this["Q6"].Visible = false;
			this["CommandInput"].Visible = false;
			this["InverterLimit"].Visible = false;
			this["CutOffFreq"].Visible = false;
			this["Kp"].Visible = false;
			this["Ki"].Visible = false;
				
			this["Bridge2SN"].Visible = false;
			this["Bridge2ControlInput"].Visible = false;			
			this["Bridge2Q1"].Visible = false;
			this["Bridge2Q2"].Visible = false;
			this["Bridge2Q3"].Visible = false;
			this["Bridge2Q4"].Visible = false;
			this["Bridge2Q5"].Visible = false;
			this["Bridge2Q6"].Visible = false;
			this["Bridge2CommandInput"].Visible = false;			
			this["Bridge2ArcCosine"].Visible = false;			
			this["Bridge2InverterLimit"].Visible = false;
			this["Bridge2Kp"].Visible = false;
			this["Bridge2Ki"].Visible = false;
			this["Bridge2CutOffFreq"].Visible = false;
			#endregion

				// Bridge1SN always returns to the bridge 1 group, whatever the type.
				this["Bridge1SN"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
			switch (this.hvdcType)
			{
				#region POSITION
				// The firing angle and the six switches stay in the bridge 1 group, and the timing
				// and control source entries are shown for both bridges.
				case FunctionType.W_RECTIFIER:
					this["FiringAngle"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q1"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q2"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q3"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q4"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q5"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q6"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);

					this["StartStop"].Visible = true;
					this["ControlType"].Visible = true;
					this["Bridge1SN"].Visible = true;

					this["ControlInput"].Visible = true;
					this["StartTime"].Visible = true;
					this["StopTime"].Visible = true;

					this["Bridge2SN"].Visible = true;
					this["Bridge2ControlInput"].Visible = true;
					break;
					#endregion

				#region M167 no Logic
				// Shows the current-control entries for both bridges: command input, inverter
				// limit, arc cosine, gains and cutoff frequency.
				case FunctionType.M167_1:
					this["Q1"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q2"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q3"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q4"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q5"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					this["Q6"].ChangeCategory(Strings.DBBridge1FunctionSettings, "DBBridge1FunctionSettings", Bridge1Order);
					
					this["Bridge1SN"].Visible = true;
					this["CommandInput"].Visible = true;
					this["InverterLimit"].Visible = true;
					this["ArcCosine"].Visible = true;
					this["Kp"].Visible = true;
					this["Ki"].Visible = true;
					this["CutOffFreq"].Visible = true;

					this["Bridge2SN"].Visible = true;
					this["Bridge2CommandInput"].Visible = true;
					this["Bridge2InverterLimit"].Visible = true;
					this["Bridge2ArcCosine"].Visible = true;
					this["Bridge2Kp"].Visible = true;
					this["Bridge2Ki"].Visible = true;
					this["Bridge2CutOffFreq"].Visible = true;
					this["ControlType"].Visible = true;
					this["StartStop"].Visible = true;
					break;
					#endregion

				#region M167 and W331 with Logic
				// Moves the firing angle and switches into the shared function settings group and
				// shows only start/stop and timing.
				case FunctionType.CCV_CCC:
					this["FiringAngle"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q1"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q2"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q3"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q4"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q5"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["Q6"].ChangeCategory(Strings.FunctionSettings, "FunctionSettings", FunctionSettingsOrder);
					this["StartStop"].Visible = true;
					this["StartTime"].Visible = true;
					this["StopTime"].Visible = true;
					break;
					#endregion

				default:
					break;
			}
			// These run after the type-specific visibility so their own choices are the last ones
			// applied.
			this.UpdateControlType();
			this.UpdateKnobSetting();
			this.UpdateSecondKnobSetting();
			this.UpdateButtonSetting();
			lvForm.HvdcGraphicPanel.UpdateKnobsAndMetersPosition();
		}

		/// <summary>
		/// Call when
		/// Control Input change
		/// Control Type Changed
		/// Fpia change
		/// Hvdc Type changed
		/// position visible changed
		/// </summary>
		private void UpdateKnobSetting()
		{
			// Rebuilds the first graphic knob from the type and bridge 1's inputs. It resets to a
			// hidden 0 to 100 knob with Command and FiringAngle hidden, then shows at most one of
			// them when it is knob-driven.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;			
			ControlInputEnum controlInput = (ControlInputEnum)this["ControlInput"].Value;
			CommandInputEnum commandInput = (CommandInputEnum)this["CommandInput"].Value;
			Type currentType = typeof(RaltaLia.Instruments.GalroTix.Resources.Translation.Strings);

			#region Reset all knobs
			this["FiringAngle"].Visible = false;
			this["FiringAngle"].Bottom = 0F;

			this["Command"].Visible = false;
			this["Command"].FineStep = 1F;
			this["Command"].CoarseStep = 5F;
			this["Command"].Format = "0";
			// Command's top goes back to 180 here; only the M167_1 knob branch narrows it to 2.
			this["Command"].Up = 180F;
			lvForm.HvdcGraphicPanel.FirstKnobButton.MinValue = 0;
			lvForm.HvdcGraphicPanel.FirstKnobButton.MinText = "0";
			lvForm.HvdcGraphicPanel.FirstKnobButton.MaxValue = 100;
			lvForm.HvdcGraphicPanel.FirstKnobButton.MaxText = "100";
			lvForm.HvdcGraphicPanel.FirstKnobGrpBox.Hide();
			lvForm.HvdcGraphicPanel.FirstKnobGrpBox.Enabled = true;
			#endregion

			#region update bridge 1 settings
			// Under M167_1 the knob drives Command only when the command input is the knob; SCADA
			// leaves the knob hidden.
			if (hvdcType == FunctionType.M167_1)
			{
				if (commandInput == CommandInputEnum.KNOB)
				{                              
					this["Command"].Visible = true;
					this["Command"].FineStep = 0.02f;
					this["Command"].CoarseStep = 0.1f;
					this["Command"].Format = "0.00";
					this["Command"].Up = 2F;
					lvForm.HvdcGraphicPanel.FirstKnobButton.MaxValue = 2;
					lvForm.HvdcGraphicPanel.FirstKnobButton.MaxText = "2";
					// The group box label is picked by the controlType field: one key for position
					// rectifier mode and the A key otherwise.
					if (this.controlType == ControlTypeEnum.POSITION_RECTIFIER)
					{
						RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "RectifierCommand", "FirstKnobGrpBoxText");
					}
					else
					{
						RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "RectifierCommandA", "FirstKnobGrpBoxText");
					}
					lvForm.HvdcGraphicPanel.FirstKnobButton.FineStep = Convert.ToSingle(this["Command"].FineStep);
					lvForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["Command"].Value);
					lvForm.HvdcGraphicPanel.FirstKnobGrpBox.Show();
				}
			}
			else if (hvdcType == FunctionType.W_RECTIFIER)
			{
				// Under W_RECTIFIER only knob input shows the angle knob; DC current or SCADA
				// input leave it hidden.
				if (controlInput == ControlInputEnum.KNOB)
				{
					this["FiringAngle"].Visible = true;
					lvForm.HvdcGraphicPanel.FirstKnobButton.MaxValue = 180;
					lvForm.HvdcGraphicPanel.FirstKnobButton.MaxText = "180";
					RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "Bridge1FiringAngle", "FirstKnobGrpBoxText");
					lvForm.HvdcGraphicPanel.FirstKnobButton.FineStep = Convert.ToSingle(this["FiringAngle"].FineStep);
					lvForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["FiringAngle"].Value);
					lvForm.HvdcGraphicPanel.FirstKnobGrpBox.Show();
				}
			}
			else if (hvdcType == FunctionType.CCV_CCC)
			{
				// CCV_CCC always shows the angle knob, as the HvdcType handler forces knob input
				// for this type.
				this["FiringAngle"].Visible = true;
				lvForm.HvdcGraphicPanel.FirstKnobButton.MaxValue = 180;
				lvForm.HvdcGraphicPanel.FirstKnobButton.MaxText = "180";
				RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "FiringAngle", "FirstKnobGrpBoxText");
				lvForm.HvdcGraphicPanel.FirstKnobButton.FineStep = Convert.ToSingle(this["FiringAngle"].FineStep);
				lvForm.HvdcGraphicPanel.FirstKnobButton.SetValueNoEvent((float)this["FiringAngle"].Value);
				lvForm.HvdcGraphicPanel.FirstKnobGrpBox.Show();
			}			
			#endregion
			lvForm.HvdcGraphicPanel.Refresh();
		}

		/// <summary>
		/// Call when
		/// control Input CHanged
		/// Control type Change
		/// HVDC Type Change
		/// Knob position visible change
		/// </summary>
		private void UpdateSecondKnobSetting()
		{
			// Same pattern for the second knob, reset to a hidden 0 to 180 knob. It shows bridge
			// 2's angle under W_RECTIFIER, or bridge 2's command from 0 to 2 under M167_1, only in
			// position rectifier mode with knob input; otherwise it stays hidden.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;			
			ControlTypeEnum controlType = (ControlTypeEnum)this["ControlType"].Value;
			ControlInputEnum controlInput = (ControlInputEnum)this["Bridge2ControlInput"].Value;
			CommandInputEnum commandInput = (CommandInputEnum)this["Bridge2CommandInput"].Value;
			Type currentType = typeof(RaltaLia.Instruments.GalroTix.Resources.Translation.Strings);

			#region Reset all knobs
			this["Bridge2FiringAngle"].Visible = false;

			this["Bridge2Command"].Visible = false;
			this["Bridge2Command"].FineStep = 1F;
			this["Bridge2Command"].CoarseStep = 5F;
			this["Bridge2Command"].Format = "0";
			this["Bridge2Command"].Up = 180F;
			lvForm.HvdcGraphicPanel.SecondKnobButton.MinValue = 0;
			lvForm.HvdcGraphicPanel.SecondKnobButton.MinText = "0";
			lvForm.HvdcGraphicPanel.SecondKnobButton.MaxValue = 180;
			lvForm.HvdcGraphicPanel.SecondKnobButton.MaxText = "180";
			lvForm.HvdcGraphicPanel.SecondKnobGrpBox.Hide();
			lvForm.HvdcGraphicPanel.SecondKnobGrpBox.Enabled = true;
			#endregion

			#region Update bridge 2 settings
			if (hvdcType == FunctionType.W_RECTIFIER)
			{
				if (controlType == ControlTypeEnum.POSITION_RECTIFIER && controlInput == ControlInputEnum.KNOB)
				{
					this["Bridge2FiringAngle"].Visible = true;
					RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "Bridge2FiringAngle", "SecondKnobGrpBoxText");
					lvForm.HvdcGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["Bridge2FiringAngle"].FineStep);
					lvForm.HvdcGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Bridge2FiringAngle"].Value);
					lvForm.HvdcGraphicPanel.SecondKnobGrpBox.Show();
				}
			}
			else if (hvdcType == FunctionType.M167_1)
			{
				// The mode is read from the controlType field here, while the W_RECTIFIER branch
				// uses the value read from the entry above.
				if (this.controlType == ControlTypeEnum.POSITION_RECTIFIER && commandInput == CommandInputEnum.KNOB)
				{            
					this["Bridge2Command"].Visible = true;
					this["Bridge2Command"].FineStep = 0.02f;
					this["Bridge2Command"].CoarseStep = 0.1f;
					this["Bridge2Command"].Format = "0.00";
					this["Bridge2Command"].Up = 2F;
					lvForm.HvdcGraphicPanel.SecondKnobButton.MaxValue = 2;
					lvForm.HvdcGraphicPanel.SecondKnobButton.MaxText = "2";
					RaltaLia.Windows.Forms.LVThreadSafe.SetPropertyFromResKey(lvForm.HvdcGraphicPanel, currentType, "InverterCommand", "SecondKnobGrpBoxText");
					lvForm.HvdcGraphicPanel.SecondKnobButton.FineStep = Convert.ToSingle(this["Bridge2Command"].FineStep);
					lvForm.HvdcGraphicPanel.SecondKnobButton.SetValueNoEvent((float)this["Bridge2Command"].Value);
					lvForm.HvdcGraphicPanel.SecondKnobGrpBox.Show();
				}
			}
			#endregion
			lvForm.HvdcGraphicPanel.Refresh();
		}

		private void UpdateButtonSetting()
		{
			// Hides the start/stop button, shows it again for the current type, then redraws the
			// panel.
			GalroTixModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;
			
			lvForm.HvdcGraphicPanel.ButtonStartStop.Hide();
			if (hvdcType == FunctionType.W_RECTIFIER)
			{
				lvForm.HvdcGraphicPanel.ButtonStartStop.Show();
			}
			else
			{
				lvForm.HvdcGraphicPanel.ButtonStartStop.Show();
			}
			lvForm.HvdcGraphicPanel.Refresh();
		}

		/// <summary>
		/// Runs on the form's thread once per second. It stops operation and locks Start/Stop
		/// whenever input 4 is not set to range E4.
		/// </summary>
		private void OnTimerRange(Object source, ElapsedEventArgs e)
		{
			// Resolves the application, form and primary controller on each tick; only the primary
			// controller's input range is checked.
			GalroTix app = LVApp.GetApp(typeof(GalroTix)) as GalroTix;

			RaltaLia.LVModule module = GalroTix.GetApp().Module as GalroTixModule;
			GalroTixModuleForm lvForm = module.ModuleForm as GalroTixModuleForm;
			FunctionType hvdcType = (FunctionType)this["HvdcType"].Value;
			RaltaLia.AcqInterfaces.IFactory acqFactory = module.AcqFactory as RaltaLia.AcqInterfaces.IFactory;
			IEmsDaiController daiController = acqFactory.GetMultiInstanceOf(typeof(IEmsDaiController), this.module9063Index) as IEmsDaiController;

			// Stopped for the length of the tick so that later ticks cannot run while the modal
			// prompt below is open; it is restarted at the end.
			this.rangeTimer.Stop();

			#region Culture settings
			// The UI culture is set here so the localized strings below use the selected language.
			Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.CreateSpecificCulture(LVLanguage.GetLanguage());
			#endregion

			#region Range verification
			InputRangeE rangeE4 = daiController.GetInputRangeSettingE(3);
            InputRangeE rangeE2 = daiController.GetInputRangeSettingE(2);
            InputRangeE rangeE1 = daiController.GetInputRangeSettingE(1);
			// Off E4, STOP is written only if the status is not already STOP, then Start/Stop is
			// locked both in the grid and on the button until a later tick sees E4.
			if (rangeE4 != InputRangeE.E4)
			{
				if ((StartStopStatus)this["StartStop"].Value != StartStopStatus.STOP)
				{
					this["StartStop"].Value = StartStopStatus.STOP;
				}
				this["StartStop"].ReadOnly = true;
				lvForm.HvdcGraphicPanel.ButtonStartStop.Enabled = false;				
				// The range request is handled once per armed flag: with the primary DAI open the
				// user is asked first, otherwise the E4 request is sent directly.
				if (this.fctChanged)
				{
					this.fctChanged = false;
					// ask for option
					if (this.daiOpened)
					{
						string message = Strings.WarningRangeE4 + "\n\n" + Strings.RangeChangingOption;
						 DialogResult dialogResult = MessageBox.Show(lvForm, message, Strings.LKEY_102, MessageBoxButtons.YesNo);
						 if (dialogResult == DialogResult.Yes)
						 {
                             // Only a Yes answer sends the request; No leaves the lock in place
                             // and the flag cleared, so there is no further prompt until the flag
                             // is set again.
                             app.SendRangeUpdateNeeded(RangeSelection.E4);
						 }
					}
					else
					{
                        app.SendRangeUpdateNeeded(RangeSelection.E4);
					}
				}
			}
			else
			{
				// Back on E4 the lock is lifted, but the status is not changed from STOP here.
				this["StartStop"].ReadOnly = false;
				lvForm.HvdcGraphicPanel.ButtonStartStop.Enabled = true;
			}
			#endregion
			
			// Restarting here keeps the check running once per second for as long as the function
			// stays selected.
			this.rangeTimer.Start();
		}

    }
}
