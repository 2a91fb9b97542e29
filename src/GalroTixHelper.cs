/*
 * Copies HVDC settings back and forth between the live GalroTixSettings collection plus the main
 * form's position and size, and a GalroTixSerializable record. One direction saves: each setting
 * is unboxed to int or float and written into the record. The other direction restores: ints are
 * cast back to the enum types the settings hold. Restoring touches the form, so it re-posts itself
 * to the UI thread when needed and holds a lock on the settings while writing.
 */
using RaltaLia.Instruments.GalroTix;
using RaltaLia.Windows.Forms;
using RaltaLia.LVDacEms.LVEmsCommon;
using LVEmsHvdc = RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;

namespace RaltaLia.Instruments.GalroTix
{
    public class GalroTixHelper
    {
        /// <summary>
        /// The `ref` modifier is the only thing separating this overload from the one below, so
        /// passing the record by `ref` selects the save direction. The fields are written into the
        /// caller's own variable.
        /// </summary>
        public GalroTixHelper(ref GalroTixSerializable hvdcSerialize, GalroTixSettings settings)
        {
            AssignSettingsToValues(settings, ref hvdcSerialize);
        }
        /// <summary>
        /// Selects the restore direction. Because the restore may be posted to the UI thread, the
        /// settings can still hold their old values when this constructor returns.
        /// </summary>
        public GalroTixHelper(GalroTixSerializable hvdcDeserialize, GalroTixSettings settings)
        {
            AssignValuesToSettings(settings, hvdcDeserialize);
        }

        /// <summary>
        /// Has the same signature as AssignValuesToSettings, so BeginInvoke can call that method
        /// again with the same two arguments.
        /// </summary>
        delegate void MethodInvoker_AssignValuesToSettings(
            GalroTixSettings settings,
            GalroTixSerializable hvdcDeserialize);
        public void AssignValuesToSettings(
            GalroTixSettings settings,
            GalroTixSerializable hvdcDeserialize)
        {
            // Off the UI thread, the work is queued on the form's thread and this call returns at
            // once. The queued call then finds InvokeRequired false and runs the body below.
            if (GalroTix.GetApp().MainForm.InvokeRequired)
            {
                GalroTixModuleForm mainForm1 = (GalroTixModuleForm)GalroTix.GetApp().MainForm;
                MethodInvoker_AssignValuesToSettings AssignSettingsDelegate =
                    new MethodInvoker_AssignValuesToSettings(AssignValuesToSettings);
                // BeginInvoke does not wait, so the caller gets no signal when the settings have
                // been applied.
                mainForm1.BeginInvoke(AssignSettingsDelegate, settings, hvdcDeserialize);
                return;
            }

            GalroTixModuleForm mainForm = (GalroTixModuleForm)GalroTix.GetApp().MainForm;

            // The window geometry is restored outside the lock, since it belongs to the form and
            // not to the settings.
            mainForm.Location = hvdcDeserialize.WindowLocation;
            mainForm.Size = hvdcDeserialize.WindowSize;

            // Holds the settings object's monitor, so any code that also locks on it cannot
            // interleave with this batch of writes.
            lock (settings)
            {
                // Stored ints are cast to the enum types the settings expect. A C# enum cast does
                // not check the value, so an int with no matching member is stored unchanged.
                settings["HvdcType"].Value = (LVEmsHvdc.FunctionType)hvdcDeserialize.HvdcType;
                settings["ControlType"].Value = (LVEmsHvdc.ControlTypeEnum)hvdcDeserialize.ControlType;
                settings["FiringAngle"].Value = hvdcDeserialize.FiringAngle;
                settings["StartTime"].Value = hvdcDeserialize.StartTime;
                settings["StopTime"].Value = hvdcDeserialize.StopTime;
                settings["Q1"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q1;
                settings["Q2"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q2;
                settings["Q3"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q3;
                settings["Q4"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q4;
                settings["Q5"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q5;
                settings["Q6"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Q6;
                // StartStop is always forced to STOP, whatever the record holds. The saved
                // StartStop value is never read back.
                settings["StartStop"].Value = RaltaLia.Settings.StartStopStatus.STOP;
                settings["ControlInput"].Value = (LVEmsHvdc.ControlInputEnum)hvdcDeserialize.ControlInput;
                settings["ArcCosine"].Value = (LVEmsHvdc.ArcCosineState)hvdcDeserialize.ArcCosine;
                settings["CommandInput"].Value = (LVEmsHvdc.CommandInputEnum)hvdcDeserialize.CommandInput;
                settings["Command"].Value = hvdcDeserialize.Command;
                settings["Kp"].Value = hvdcDeserialize.Kp;
                settings["Ki"].Value = hvdcDeserialize.Ki;
                settings["CutOffFreq"].Value = hvdcDeserialize.CutOffFreq;
                settings["InverterLimit"].Value = hvdcDeserialize.InverterLimit;

                // The second bridge's settings repeat the first bridge's pattern under a "Bridge2"
                // prefix, plus DeltaI at the end.
                settings["Bridge2ControlInput"].Value = (LVEmsHvdc.ControlInputEnum)hvdcDeserialize.Bridge2ControlInput;
                settings["Bridge2FiringAngle"].Value = hvdcDeserialize.Bridge2FiringAngle;
                settings["Bridge2Q1"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q1;
                settings["Bridge2Q2"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q2;
                settings["Bridge2Q3"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q3;
                settings["Bridge2Q4"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q4;
                settings["Bridge2Q5"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q5;
                settings["Bridge2Q6"].Value = (LVEmsHvdc.QState)hvdcDeserialize.Bridge2Q6;
                settings["Bridge2CommandInput"].Value = (LVEmsHvdc.CommandInputEnum)hvdcDeserialize.Bridge2CommandInput;
                settings["Bridge2Command"].Value = hvdcDeserialize.Bridge2Command;
                settings["Bridge2ArcCosine"].Value = (LVEmsHvdc.ArcCosineState)hvdcDeserialize.Bridge2ArcCosine;
                settings["Bridge2InverterLimit"].Value = hvdcDeserialize.Bridge2InverterLimit;
                settings["Bridge2Kp"].Value = hvdcDeserialize.Bridge2Kp;
                settings["Bridge2Ki"].Value = hvdcDeserialize.Bridge2Ki;
                settings["Bridge2CutOffFreq"].Value = hvdcDeserialize.Bridge2CutOffFreq;
                settings["DeltaI"].Value = hvdcDeserialize.DeltaI;
                
            }
        }
        /// <summary>
        /// Runs on the calling thread, with no lock and no marshalling, and reads the form's
        /// Location and Size directly.
        /// </summary>
        public void AssignSettingsToValues(
            GalroTixSettings settings,
            ref GalroTixSerializable hvdcSerialize)
        {
            GalroTixModuleForm mainForm = (GalroTixModuleForm)GalroTix.GetApp().MainForm;

            // Each cast unboxes the stored object. If a value's type doesn't match,
            // InvalidCastException is thrown, and the fields assigned before it are already
            // written to the record.
            hvdcSerialize.HvdcType = (int)settings["HvdcType"].Value;
            hvdcSerialize.ControlType = (int)settings["ControlType"].Value;
            hvdcSerialize.FiringAngle = (float)settings["FiringAngle"].Value;
            hvdcSerialize.StartTime = (float)settings["StartTime"].Value;
            hvdcSerialize.StopTime = (float)settings["StopTime"].Value;
            hvdcSerialize.Q1 = (int)settings["Q1"].Value;
            hvdcSerialize.Q2 = (int)settings["Q2"].Value;
            hvdcSerialize.Q3 = (int)settings["Q3"].Value;
            hvdcSerialize.Q4 = (int)settings["Q4"].Value;
            hvdcSerialize.Q5 = (int)settings["Q5"].Value;
            hvdcSerialize.Q6 = (int)settings["Q6"].Value;
            hvdcSerialize.StartStop = (int)settings["StartStop"].Value;
            hvdcSerialize.ControlInput = (int)settings["ControlInput"].Value;
            hvdcSerialize.ArcCosine = (int)settings["ArcCosine"].Value;
            hvdcSerialize.CommandInput = (int)settings["CommandInput"].Value;
            hvdcSerialize.Command = (float)settings["Command"].Value;
            hvdcSerialize.Kp = (float)settings["Kp"].Value;
            hvdcSerialize.Ki = (float)settings["Ki"].Value;
            hvdcSerialize.CutOffFreq = (int)settings["CutOffFreq"].Value;
            hvdcSerialize.InverterLimit = (int)settings["InverterLimit"].Value;

            hvdcSerialize.Bridge2ControlInput = (int)settings["Bridge2ControlInput"].Value;
            hvdcSerialize.Bridge2FiringAngle = (float)settings["Bridge2FiringAngle"].Value;
            hvdcSerialize.Bridge2Q1 = (int)settings["Bridge2Q1"].Value;
            hvdcSerialize.Bridge2Q2 = (int)settings["Bridge2Q2"].Value;
            hvdcSerialize.Bridge2Q3 = (int)settings["Bridge2Q3"].Value;
            hvdcSerialize.Bridge2Q4 = (int)settings["Bridge2Q4"].Value;
            hvdcSerialize.Bridge2Q5 = (int)settings["Bridge2Q5"].Value;
            hvdcSerialize.Bridge2Q6 = (int)settings["Bridge2Q6"].Value;
            hvdcSerialize.Bridge2CommandInput = (int)settings["Bridge2CommandInput"].Value;
            hvdcSerialize.Bridge2Command = (float)settings["Bridge2Command"].Value;
            hvdcSerialize.Bridge2ArcCosine = (int)settings["Bridge2ArcCosine"].Value;
            hvdcSerialize.Bridge2InverterLimit = (int)settings["Bridge2InverterLimit"].Value;
            hvdcSerialize.Bridge2Kp = (float)settings["Bridge2Kp"].Value;
            hvdcSerialize.Bridge2Ki = (float)settings["Bridge2Ki"].Value;
            hvdcSerialize.Bridge2CutOffFreq = (int)settings["Bridge2CutOffFreq"].Value;
            hvdcSerialize.DeltaI = (float)settings["DeltaI"].Value;

            // The window geometry is captured last, after all settings have been copied.
            hvdcSerialize.WindowLocation = mainForm.Location;
            hvdcSerialize.WindowSize = mainForm.Size;
        }
    }
}
