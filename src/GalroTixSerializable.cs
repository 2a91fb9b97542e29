using System;
using System.Drawing;

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Saved state of the instrument: every setting, enums as their int values, and the main
    /// window's location and size. GalroTixHelper copies it to and from the live settings.
    /// </summary>
    [Serializable]
    public class GalroTixSerializable
    {
        public int HvdcType;
        public int ControlType;
        public float FiringAngle;
        public float StartTime;
        public float StopTime;
        public int Q1;
        public int Q2;
        public int Q3;
        public int Q4;
        public int Q5;
        public int Q6;
        public int StartStop;
        public int ControlInput;
        public int ArcCosine;
        public int CommandInput;
        public float Command;
        public float Kp;
        public float Ki;
        public int CutOffFreq;
        public int InverterLimit;

        // Bridge 2
        public int Bridge2ControlInput;
        public float Bridge2FiringAngle;
        public int Bridge2Q1;
        public int Bridge2Q2;
        public int Bridge2Q3;
        public int Bridge2Q4;
        public int Bridge2Q5;
        public int Bridge2Q6;
        public int Bridge2CommandInput;
        public float Bridge2Command;
        public int Bridge2ArcCosine;
        public int Bridge2InverterLimit;
        public float Bridge2Kp;
        public float Bridge2Ki;
        public int Bridge2CutOffFreq;
        public float DeltaI;

        // Main window
        public Point WindowLocation;
        public Size WindowSize;
    }
}
