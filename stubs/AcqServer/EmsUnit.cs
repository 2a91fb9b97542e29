// STAND-IN: a plain simulation of the acquisition server and its two thyristor controller units, not the real hardware server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using RaltaLia.Acq;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using Thyristor = RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor;

namespace RaltaLia.AcqServer
{
    /// <summary>
    /// One simulated thyristor controller unit: keeps what it is told, logs each call and, on
    /// <see cref="RefreshThyristor"/>, computes a controller frame and a SCADA frame from its state.
    /// </summary>
    public class EmsUnit : MarshalByRefObject, IEmsDaiController, IAcqFrameSource
    {
        private readonly int index;
        private readonly List<string> calls = new List<string>();
        private readonly Thyristor.QState[] outputs = new Thyristor.QState[6];
        private readonly Dictionary<int, object[]> meteringInputs = new Dictionary<int, object[]>();
        private byte[] controllerFrame;
        private byte[] scadaFrame;
        private int sequence;

        /// <summary>Creates unit <paramref name="index"/> whose input 4 has the given range.</summary>
        public EmsUnit(int index, InputRangeE rangeInput4)
        {
            this.index = index;
            RangeInput4 = rangeInput4;
            FiringAngle = 180;
            ArcCosine = Thyristor.ArcCosineState.ON;
            InverterLimit = 165;
            CutOffFrequency = 20;
            BaseFrequency = 60;
        }

        /// <summary>Range switch of input 4, as a user sets it on the unit.</summary>
        public InputRangeE RangeInput4 { get; set; }
        /// <summary>True after OpenThyristors, false after CloseThyristors.</summary>
        public bool Opened { get; private set; }
        /// <summary>Last SetThyristorPower.</summary>
        public bool Power { get; private set; }
        /// <summary>Last SetThyristorType.</summary>
        public Thyristor.FunctionType Type { get; private set; }
        /// <summary>Last SetThyristorFeedback.</summary>
        public Thyristor.FeedbackEnum Feedback { get; private set; }
        /// <summary>Last SetThyristorFeedbackMax.</summary>
        public float FeedbackMax { get; private set; }
        /// <summary>Last SetThyristorFiringAngle, degrees (default 180).</summary>
        public float FiringAngle { get; private set; }
        /// <summary>Last SetThyristorStartTime.</summary>
        public float StartTime { get; private set; }
        /// <summary>Last SetThyristorStopTime.</summary>
        public float StopTime { get; private set; }
        /// <summary>Output states in order 1P, 2P, 3P, 1N, 2N, 3N (a copy).</summary>
        public Thyristor.QState[] Outputs { get { lock (this) return (Thyristor.QState[])outputs.Clone(); } }
        /// <summary>Last SetThyristorControlInput.</summary>
        public Thyristor.ControlInputEnum ControlInput { get; private set; }
        /// <summary>Last SetThyristorArcCosine (default ON).</summary>
        public Thyristor.ArcCosineState ArcCosine { get; private set; }
        /// <summary>Last SetThyristorCommandInput.</summary>
        public Thyristor.CommandInputEnum CommandInput { get; private set; }
        /// <summary>Last SetThyristorCommand, percent.</summary>
        public float Command { get; private set; }
        /// <summary>Last SetThyristorInverterLimit, degrees (default 165).</summary>
        public int InverterLimit { get; private set; }
        /// <summary>Last SetThyristorFC, Hz (default 20).</summary>
        public int CutOffFrequency { get; private set; }
        /// <summary>Last SetThyristorKp.</summary>
        public float Kp { get; private set; }
        /// <summary>Last SetThyristorKi.</summary>
        public float Ki { get; private set; }
        /// <summary>Metering inputs set per channel (a copy: channel to its inputs' items).</summary>
        public Dictionary<int, object[]> MeteringInputs
        {
            get { lock (this) return new Dictionary<int, object[]>(meteringInputs); }
        }
        /// <summary>Last SetNbSamplePerInput.</summary>
        public int SamplesPerInput { get; private set; }
        /// <summary>Last SetNbCycles.</summary>
        public int Cycles { get; private set; }
        /// <summary>Last SetBaseFrequency, Hz (default 60).</summary>
        public int BaseFrequency { get; private set; }
        /// <summary>Last SetStartMeteringAcq.</summary>
        public bool MeteringStarted { get; private set; }
        /// <summary>A copy of every call received, in order, as printed.</summary>
        public List<string> GetCalls()
        {
            lock (this) return new List<string>(calls);
        }

        /// <summary>No lease: the unit lives as long as the server.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }

        public string GetModuleSerialNumber()
        {
            lock (this)
            {
                Log("GetModuleSerialNumber");
                return "9063-" + (1000 + index).ToString(CultureInfo.InvariantCulture);
            }
        }

        public void OpenThyristors() { lock (this) { Log("OpenThyristors"); Opened = true; } }
        public void CloseThyristors() { lock (this) { Log("CloseThyristors"); Opened = false; } }
        public void SetThyristorPower(bool on) { lock (this) { Log("SetThyristorPower", on); Power = on; } }
        public void SetThyristorType(Thyristor.FunctionType type) { lock (this) { Log("SetThyristorType", type); Type = type; } }
        public void SetThyristorFeedback(Thyristor.FeedbackEnum feedback) { lock (this) { Log("SetThyristorFeedback", feedback); Feedback = feedback; } }
        public void SetThyristorFeedbackMax(float max) { lock (this) { Log("SetThyristorFeedbackMax", max); FeedbackMax = max; } }
        public void SetThyristorFiringAngle(float angle) { lock (this) { Log("SetThyristorFiringAngle", angle); FiringAngle = angle; } }
        public void SetThyristorStartTime(float time) { lock (this) { Log("SetThyristorStartTime", time); StartTime = time; } }
        public void SetThyristorStopTime(float time) { lock (this) { Log("SetThyristorStopTime", time); StopTime = time; } }
        public void SetThyristorOutput1P(Thyristor.QState state) { SetOutput("SetThyristorOutput1P", 0, state); }
        public void SetThyristorOutput2P(Thyristor.QState state) { SetOutput("SetThyristorOutput2P", 1, state); }
        public void SetThyristorOutput3P(Thyristor.QState state) { SetOutput("SetThyristorOutput3P", 2, state); }
        public void SetThyristorOutput1N(Thyristor.QState state) { SetOutput("SetThyristorOutput1N", 3, state); }
        public void SetThyristorOutput2N(Thyristor.QState state) { SetOutput("SetThyristorOutput2N", 4, state); }
        public void SetThyristorOutput3N(Thyristor.QState state) { SetOutput("SetThyristorOutput3N", 5, state); }
        public void SetThyristorControlInput(Thyristor.ControlInputEnum input) { lock (this) { Log("SetThyristorControlInput", input); ControlInput = input; } }
        public void SetThyristorArcCosine(Thyristor.ArcCosineState state) { lock (this) { Log("SetThyristorArcCosine", state); ArcCosine = state; } }
        public void SetThyristorCommandInput(Thyristor.CommandInputEnum input) { lock (this) { Log("SetThyristorCommandInput", input); CommandInput = input; } }
        public void SetThyristorCommand(float percent) { lock (this) { Log("SetThyristorCommand", percent); Command = percent; } }
        public void SetThyristorInverterLimit(int limit) { lock (this) { Log("SetThyristorInverterLimit", limit); InverterLimit = limit; } }
        public void SetThyristorFC(int frequency) { lock (this) { Log("SetThyristorFC", frequency); CutOffFrequency = frequency; } }
        public void SetThyristorKp(float kp) { lock (this) { Log("SetThyristorKp", kp); Kp = kp; } }
        public void SetThyristorKi(float ki) { lock (this) { Log("SetThyristorKi", ki); Ki = ki; } }

        public void SetMeteringInputs(int channel, ArrayList inputs)
        {
            lock (this)
            {
                Log("SetMeteringInputs", channel, inputs);
                meteringInputs[channel] = inputs == null ? new object[0] : inputs.ToArray();
            }
        }

        public void SetNbSamplePerInput(int samples) { lock (this) { Log("SetNbSamplePerInput", samples); SamplesPerInput = samples; } }
        public void SetNbCycles(int cycles) { lock (this) { Log("SetNbCycles", cycles); Cycles = cycles; } }
        public void SetBaseFrequency(int channel, int frequency) { lock (this) { Log("SetBaseFrequency", channel, frequency); BaseFrequency = frequency; } }
        public void SetStartMeteringAcq(bool start) { lock (this) { Log("SetStartMeteringAcq", start); MeteringStarted = start; } }

        public InputRangeE GetInputRangeSettingE(int input)
        {
            lock (this)
            {
                Log("GetInputRangeSettingE", input);
                return input == 3 ? RangeInput4 : InputRangeE.E4;
            }
        }

        /// <summary>Takes one reading: stores a new controller frame and SCADA frame under a new sequence number.</summary>
        public void RefreshThyristor()
        {
            lock (this)
            {
                Log("RefreshThyristor");
                double alpha;
                if (Type == Thyristor.FunctionType.M167_1 && Power)
                {
                    double ratio = Math.Max(0.0, Math.Min(1.0, Command / 100.0));
                    alpha = Math.Min(InverterLimit, Math.Acos(ratio) * 180.0 / Math.PI);
                }
                else
                {
                    alpha = FiringAngle;
                }

                double rad = alpha * Math.PI / 180.0;
                double e = BaseFrequency == 60 ? 120.0 : 220.0;
                double idc = Power ? Command * 4.0 / 100.0 : 0.0;
                double edc = 1.35 * e * Math.Cos(rad);
                double pdc = edc * idc;
                double i = 0.816 * idc;
                double q = 1.35 * e * idc * Math.Sin(rad);
                double dpf = Math.Cos(rad);

                controllerFrame = ToBytes(new[] { (float)(alpha * 4095.0 / 180.0), 0f, 0f, index });
                scadaFrame = ToBytes(new[] { index, (float)e, (float)i, (float)pdc, (float)q, (float)dpf, (float)edc, (float)idc, (float)pdc });
                sequence++;
            }
        }

        /// <summary>The newest frame of that type when its sequence is greater than lastSequence, else null.</summary>
        public byte[] GetNewFrame(LVAcqDataType type, int lastSequence, out int sequence)
        {
            lock (this)
            {
                sequence = this.sequence;
                byte[] frame = type == LVAcqDataType.LV_ACQ_DATATYPE_GALROTIX_CONTROLLER ? controllerFrame
                    : type == LVAcqDataType.LV_ACQ_DATATYPE_GALROTIX_SCADA ? scadaFrame : null;
                if (frame == null || this.sequence <= lastSequence) return null;
                return (byte[])frame.Clone();
            }
        }

        private void SetOutput(string name, int slot, Thyristor.QState state)
        {
            lock (this)
            {
                Log(name, state);
                outputs[slot] = state;
            }
        }

        private static byte[] ToBytes(float[] values)
        {
            byte[] bytes = new byte[values.Length * sizeof(float)];
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            return bytes;
        }

        private void Log(string name, params object[] args)
        {
            string[] parts = new string[args.Length];
            for (int k = 0; k < args.Length; k++) parts[k] = Format(args[k]);
            string line = "unit " + index.ToString(CultureInfo.InvariantCulture) + ": " + name + "(" + string.Join(", ", parts) + ")";
            calls.Add(line);
            Console.WriteLine(line);
        }

        private static string Format(object value)
        {
            ArrayList list = value as ArrayList;
            if (list != null)
            {
                string[] items = new string[list.Count];
                for (int k = 0; k < list.Count; k++) items[k] = Format(list[k]);
                return string.Join(",", items);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
