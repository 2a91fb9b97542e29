// STAND-IN: the suite's data-acquisition interface types (the controller units' enums and their
// remote controller interface), written from what GalroTix calls. Not the suite's own code.
using System.Collections;

namespace RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc
{
    /// <summary>Function the two bridges perform.</summary>
    public enum FunctionType { W_RECTIFIER, M167_1, CCV_CCC }

    /// <summary>How the bridges are controlled; ScadaPanel compares these values as 0, 3 and 4.</summary>
    public enum ControlTypeEnum { POSITION_RECTIFIER = 0, RECTIFIER_A = 1, RECTIFIER_I = 2, RECTIFIER = 3, INVERTER = 4 }

    public enum QState { OFF, ON, CONTROLLED }

    public enum ControlInputEnum { KNOB, IDC, SCADA }

    public enum ArcCosineState { OFF, ON }

    public enum CommandInputEnum { KNOB, SCADA, IDC }
}

namespace RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor
{
    // The settings cast the LVEmsHvdc enums to these, so each has the same values.
    public enum FunctionType { W_RECTIFIER, M167_1 }

    public enum FeedbackEnum { I2 }

    public enum QState { OFF, ON, CONTROLLED }

    public enum ControlInputEnum { KNOB, IDC, SCADA }

    public enum ArcCosineState { OFF, ON }

    public enum CommandInputEnum { KNOB, SCADA, IDC }
}

namespace RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal
{
    public enum ConnectionState { NotConnected, Connected }

    public enum ACNetwork
    {
        HZ_50_BYPASS_TRANSFORMER,
        HZ_50_SIMULATED_TRANSFORMER,
        HZ_60_BYPASS_TRANSORMER,
        HZ_60_FULL_TRANSFORMER,
        ZVI_3_400,
        ZVI_3_480
    }

    public enum ErrorType { NONE_ERROR }

    /// <summary>Metering inputs of a unit.</summary>
    public enum Input { VDC, I2, I4, IDC }

    /// <summary>Range of an E (voltage) input.</summary>
    public enum InputRangeE { E1, E2, E3, E4 }

    /// <summary>Range the instrument asks the host to select.</summary>
    public enum RangeSelection { E4 }
}

namespace RaltaLia.LVDacEms.LVEmsCommon
{
    using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
    using Thyristor = RaltaLia.LVDacEms.LVEmsCommon.LVEmsThyristor;

    /// <summary>
    /// A thyristor controller unit of the acquisition interface, reached through the acquisition
    /// server's factory.
    /// </summary>
    public interface IEmsDaiController
    {
        string GetModuleSerialNumber();
        void OpenThyristors();
        void CloseThyristors();
        void SetThyristorPower(bool on);
        void SetThyristorType(Thyristor.FunctionType type);
        void SetThyristorFeedback(Thyristor.FeedbackEnum feedback);
        void SetThyristorFeedbackMax(float max);
        void SetThyristorFiringAngle(float angle);
        void SetThyristorStartTime(float time);
        void SetThyristorStopTime(float time);
        void SetThyristorOutput1P(Thyristor.QState state);
        void SetThyristorOutput2P(Thyristor.QState state);
        void SetThyristorOutput3P(Thyristor.QState state);
        void SetThyristorOutput1N(Thyristor.QState state);
        void SetThyristorOutput2N(Thyristor.QState state);
        void SetThyristorOutput3N(Thyristor.QState state);
        void SetThyristorControlInput(Thyristor.ControlInputEnum input);
        void SetThyristorArcCosine(Thyristor.ArcCosineState state);
        void SetThyristorCommandInput(Thyristor.CommandInputEnum input);
        void SetThyristorCommand(float percent);
        void SetThyristorInverterLimit(int limit);
        void SetThyristorFC(int frequency);
        void SetThyristorKp(float kp);
        void SetThyristorKi(float ki);
        void RefreshThyristor();
        void SetMeteringInputs(int channel, ArrayList inputs);
        void SetNbSamplePerInput(int samples);
        void SetNbCycles(int cycles);
        void SetBaseFrequency(int channel, int frequency);
        void SetStartMeteringAcq(bool start);
        InputRangeE GetInputRangeSettingE(int input);
    }
}
