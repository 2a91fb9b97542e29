namespace RaltaLia.Instruments.GalroTix.Resources.Translation {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("RaltaLia.Instruments.GalroTix.Resources.Translation.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ArcCosine {
            get {
                return ResourceManager.GetString("ArcCosine", resourceCulture);
            }
        }
        
        internal static string Bridge1FiringAngle {
            get {
                return ResourceManager.GetString("Bridge1FiringAngle", resourceCulture);
            }
        }
        
        internal static string Bridge1SerialNumber {
            get {
                return ResourceManager.GetString("Bridge1SerialNumber", resourceCulture);
            }
        }
        
        internal static string Bridge2FiringAngle {
            get {
                return ResourceManager.GetString("Bridge2FiringAngle", resourceCulture);
            }
        }
        
        internal static string Bridge2SerialNumber {
            get {
                return ResourceManager.GetString("Bridge2SerialNumber", resourceCulture);
            }
        }
        
        internal static string CommandA {
            get {
                return ResourceManager.GetString("CommandA", resourceCulture);
            }
        }
        
        internal static string CommandInput {
            get {
                return ResourceManager.GetString("CommandInput", resourceCulture);
            }
        }
        
        internal static string ControlInput {
            get {
                return ResourceManager.GetString("ControlInput", resourceCulture);
            }
        }
        
        internal static string ControlMode {
            get {
                return ResourceManager.GetString("ControlMode", resourceCulture);
            }
        }
        
        internal static string ControlType {
            get {
                return ResourceManager.GetString("ControlType", resourceCulture);
            }
        }
        
        internal static string CutOffFreq {
            get {
                return ResourceManager.GetString("CutOffFreq", resourceCulture);
            }
        }
        
        internal static string DataBridge1Command {
            get {
                return ResourceManager.GetString("DataBridge1Command", resourceCulture);
            }
        }
        
        internal static string DataBridge1CutOffFreq {
            get {
                return ResourceManager.GetString("DataBridge1CutOffFreq", resourceCulture);
            }
        }
        
        internal static string DataBridge1FiringAngle {
            get {
                return ResourceManager.GetString("DataBridge1FiringAngle", resourceCulture);
            }
        }
        
        internal static string DataBridge1Ki {
            get {
                return ResourceManager.GetString("DataBridge1Ki", resourceCulture);
            }
        }
        
        internal static string DataBridge1Kp {
            get {
                return ResourceManager.GetString("DataBridge1Kp", resourceCulture);
            }
        }
        
        internal static string DataBridge2Command {
            get {
                return ResourceManager.GetString("DataBridge2Command", resourceCulture);
            }
        }
        
        internal static string DataBridge2CutOffFreq {
            get {
                return ResourceManager.GetString("DataBridge2CutOffFreq", resourceCulture);
            }
        }
        
        internal static string DataBridge2FiringAngle {
            get {
                return ResourceManager.GetString("DataBridge2FiringAngle", resourceCulture);
            }
        }
        
        internal static string DataBridge2Ki {
            get {
                return ResourceManager.GetString("DataBridge2Ki", resourceCulture);
            }
        }
        
        internal static string DataBridge2Kp {
            get {
                return ResourceManager.GetString("DataBridge2Kp", resourceCulture);
            }
        }
        
        internal static string DataDeltaI {
            get {
                return ResourceManager.GetString("DataDeltaI", resourceCulture);
            }
        }
        
        internal static string DataFiringAngle {
            get {
                return ResourceManager.GetString("DataFiringAngle", resourceCulture);
            }
        }
        
        internal static string DataStartTime {
            get {
                return ResourceManager.GetString("DataStartTime", resourceCulture);
            }
        }
        
        internal static string DataStopTime {
            get {
                return ResourceManager.GetString("DataStopTime", resourceCulture);
            }
        }
        
        internal static string DBBridge1FunctionSettings {
            get {
                return ResourceManager.GetString("DBBridge1FunctionSettings", resourceCulture);
            }
        }
        
        internal static string DBBridge2FunctionSettings {
            get {
                return ResourceManager.GetString("DBBridge2FunctionSettings", resourceCulture);
            }
        }
        
        internal static string DeltaI {
            get {
                return ResourceManager.GetString("DeltaI", resourceCulture);
            }
        }
        
        internal static string FiringAngle {
            get {
                return ResourceManager.GetString("FiringAngle", resourceCulture);
            }
        }
        
        internal static string FormConnections {
            get {
                return ResourceManager.GetString("FormConnections", resourceCulture);
            }
        }
        
        internal static string FunctionSettings {
            get {
                return ResourceManager.GetString("FunctionSettings", resourceCulture);
            }
        }
        
        internal static string InverterCommand {
            get {
                return ResourceManager.GetString("InverterCommand", resourceCulture);
            }
        }
        
        internal static string InverterLimit {
            get {
                return ResourceManager.GetString("InverterLimit", resourceCulture);
            }
        }
        
        internal static string Ki {
            get {
                return ResourceManager.GetString("Ki", resourceCulture);
            }
        }
        
        internal static string Kp {
            get {
                return ResourceManager.GetString("Kp", resourceCulture);
            }
        }
        
        internal static string LKEY_100 {
            get {
                return ResourceManager.GetString("LKEY_100", resourceCulture);
            }
        }
        
        internal static string LKEY_101 {
            get {
                return ResourceManager.GetString("LKEY_101", resourceCulture);
            }
        }
        
        internal static string LKEY_102 {
            get {
                return ResourceManager.GetString("LKEY_102", resourceCulture);
            }
        }
        
        internal static string LKEY_110 {
            get {
                return ResourceManager.GetString("LKEY_110", resourceCulture);
            }
        }
        
        internal static string LKEY_111 {
            get {
                return ResourceManager.GetString("LKEY_111", resourceCulture);
            }
        }
        
        internal static string LKEY_112 {
            get {
                return ResourceManager.GetString("LKEY_112", resourceCulture);
            }
        }
        
        internal static string LKEY_113 {
            get {
                return ResourceManager.GetString("LKEY_113", resourceCulture);
            }
        }
        
        internal static string LKEY_114 {
            get {
                return ResourceManager.GetString("LKEY_114", resourceCulture);
            }
        }
        
        internal static string LKEY_115 {
            get {
                return ResourceManager.GetString("LKEY_115", resourceCulture);
            }
        }
        
        internal static string LKEY_116 {
            get {
                return ResourceManager.GetString("LKEY_116", resourceCulture);
            }
        }
        
        internal static string LKEY_117 {
            get {
                return ResourceManager.GetString("LKEY_117", resourceCulture);
            }
        }
        
        internal static string LKEY_118 {
            get {
                return ResourceManager.GetString("LKEY_118", resourceCulture);
            }
        }
        
        internal static string LKEY_119 {
            get {
                return ResourceManager.GetString("LKEY_119", resourceCulture);
            }
        }
        
        internal static string LKEY_120 {
            get {
                return ResourceManager.GetString("LKEY_120", resourceCulture);
            }
        }
        
        internal static string LKEY_123 {
            get {
                return ResourceManager.GetString("LKEY_123", resourceCulture);
            }
        }
        
        internal static string LKEY_124 {
            get {
                return ResourceManager.GetString("LKEY_124", resourceCulture);
            }
        }
        
        internal static string LKEY_126 {
            get {
                return ResourceManager.GetString("LKEY_126", resourceCulture);
            }
        }
        
        internal static string LKEY_127 {
            get {
                return ResourceManager.GetString("LKEY_127", resourceCulture);
            }
        }
        
        internal static string LKEY_128 {
            get {
                return ResourceManager.GetString("LKEY_128", resourceCulture);
            }
        }
        
        internal static string LKEY_129 {
            get {
                return ResourceManager.GetString("LKEY_129", resourceCulture);
            }
        }
        
        internal static string LKEY_130 {
            get {
                return ResourceManager.GetString("LKEY_130", resourceCulture);
            }
        }
        
        internal static string LKEY_131 {
            get {
                return ResourceManager.GetString("LKEY_131", resourceCulture);
            }
        }
        
        internal static string LoadConfiguration {
            get {
                return ResourceManager.GetString("LoadConfiguration", resourceCulture);
            }
        }
        
        internal static string MenuContinuousRefresh {
            get {
                return ResourceManager.GetString("MenuContinuousRefresh", resourceCulture);
            }
        }
        
        internal static string MenuRefresh {
            get {
                return ResourceManager.GetString("MenuRefresh", resourceCulture);
            }
        }
        
        internal static string MenuZoomIn {
            get {
                return ResourceManager.GetString("MenuZoomIn", resourceCulture);
            }
        }
        
        internal static string MenuZoomOut {
            get {
                return ResourceManager.GetString("MenuZoomOut", resourceCulture);
            }
        }
        
        internal static string MessageQOff {
            get {
                return ResourceManager.GetString("MessageQOff", resourceCulture);
            }
        }
        
        internal static string MeterFiringAngleDesc {
            get {
                return ResourceManager.GetString("MeterFiringAngleDesc", resourceCulture);
            }
        }
        
        internal static string MeterInverterDesc {
            get {
                return ResourceManager.GetString("MeterInverterDesc", resourceCulture);
            }
        }
        
        internal static string MeterRectifierDesc {
            get {
                return ResourceManager.GetString("MeterRectifierDesc", resourceCulture);
            }
        }
        
        internal static string Meters {
            get {
                return ResourceManager.GetString("Meters", resourceCulture);
            }
        }
        
        internal static string RangeChangingOption {
            get {
                return ResourceManager.GetString("RangeChangingOption", resourceCulture);
            }
        }
        
        internal static string RectifierCommand {
            get {
                return ResourceManager.GetString("RectifierCommand", resourceCulture);
            }
        }
        
        internal static string RectifierCommandA {
            get {
                return ResourceManager.GetString("RectifierCommandA", resourceCulture);
            }
        }
        
        internal static string SerialNumberPrefix {
            get {
                return ResourceManager.GetString("SerialNumberPrefix", resourceCulture);
            }
        }
        
        internal static string SerialNumberPrefix1 {
            get {
                return ResourceManager.GetString("SerialNumberPrefix1", resourceCulture);
            }
        }
        
        internal static string SerialNumberPrefix2 {
            get {
                return ResourceManager.GetString("SerialNumberPrefix2", resourceCulture);
            }
        }
        
        internal static string SettingQ1 {
            get {
                return ResourceManager.GetString("SettingQ1", resourceCulture);
            }
        }
        
        internal static string SettingQ2 {
            get {
                return ResourceManager.GetString("SettingQ2", resourceCulture);
            }
        }
        
        internal static string SettingQ3 {
            get {
                return ResourceManager.GetString("SettingQ3", resourceCulture);
            }
        }
        
        internal static string SettingQ4 {
            get {
                return ResourceManager.GetString("SettingQ4", resourceCulture);
            }
        }
        
        internal static string SettingQ5 {
            get {
                return ResourceManager.GetString("SettingQ5", resourceCulture);
            }
        }
        
        internal static string SettingQ6 {
            get {
                return ResourceManager.GetString("SettingQ6", resourceCulture);
            }
        }
        
        internal static string ShowConnections {
            get {
                return ResourceManager.GetString("ShowConnections", resourceCulture);
            }
        }
        
        internal static string ShowNormalView {
            get {
                return ResourceManager.GetString("ShowNormalView", resourceCulture);
            }
        }
        
        internal static string ShowScadaView {
            get {
                return ResourceManager.GetString("ShowScadaView", resourceCulture);
            }
        }
        
        internal static string ShowSchematic {
            get {
                return ResourceManager.GetString("ShowSchematic", resourceCulture);
            }
        }
        
        internal static string StartStop {
            get {
                return ResourceManager.GetString("StartStop", resourceCulture);
            }
        }
        
        internal static string StartTime {
            get {
                return ResourceManager.GetString("StartTime", resourceCulture);
            }
        }
        
        internal static string StateConnected {
            get {
                return ResourceManager.GetString("StateConnected", resourceCulture);
            }
        }
        
        internal static string StateUnconnected {
            get {
                return ResourceManager.GetString("StateUnconnected", resourceCulture);
            }
        }
        
        internal static string StopTime {
            get {
                return ResourceManager.GetString("StopTime", resourceCulture);
            }
        }
        
        internal static string TitleDualThyristorBridge {
            get {
                return ResourceManager.GetString("TitleDualThyristorBridge", resourceCulture);
            }
        }
        
        internal static string TitleOnePoleHVDC {
            get {
                return ResourceManager.GetString("TitleOnePoleHVDC", resourceCulture);
            }
        }
        
        internal static string TitleTwelvePulseConverter {
            get {
                return ResourceManager.GetString("TitleTwelvePulseConverter", resourceCulture);
            }
        }
        
        internal static string WarningRangeE4 {
            get {
                return ResourceManager.GetString("WarningRangeE4", resourceCulture);
            }
        }
    }
}
