/*
 * Defines two single-function meters, one for angles and one for percentages. Each function builds
 * a mode, the mode builds its unit set, and each unit set registers two units sharing one symbol.
 * The unit conversion override throws for every input.
 */
using System;
using RaltaLia.Windows.Forms;
using RaltaLia.Localization;

namespace RaltaLia.Instruments.GalroTix
{
    public class GalroTixAngleFunction : LVMeterFunction
    {
        public GalroTixAngleFunction()
        {
            // Registers function "A" at index 0 and selects it, so this is the only function the
            // meter offers.
            AddFunction("A", 0, new MeterModeAngle());
            CurrentFunctionIndex = 0;
        }
    }

    public class MeterModeAngle : MeterMode
    {
        public MeterModeAngle()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode("", new MeterUnitsAngle(), true);
        }
    }

    public class MeterUnitsAngle : MeterUnits
    {
        public MeterUnitsAngle()
        {
            // Both units use the degree symbol. The first is display-only and the second is
            // registered as DC with the label "180.0".
            AddUnit("", "°", DeviceType.UnitDisplayOnly, true);
            AddUnit("180.0", "°", DeviceType.DC, true);
        }

        /// <summary>
        /// Every call throws, so no conversion between the two units is ever performed.
        /// </summary>
        public override double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }

    public class GalroTixDutyCycleFunction : LVMeterFunction
    {
        public GalroTixDutyCycleFunction()
        {
            AddFunction("A", 0, new MeterModePercent());
            CurrentFunctionIndex = 0;
        }
    }

    public class MeterModePercent : MeterMode
    {
        public MeterModePercent()
        {
            InitMode();
        }

        protected override void InitMode()
        {
            AddMode("", new MeterUnitsPercent(), true);
        }
    }

    public class MeterUnitsPercent : MeterUnits
    {
        public MeterUnitsPercent()
        {
            AddUnit("", "%", DeviceType.UnitDisplayOnly, true);
            // Same layout as the angle units, with "%" as the symbol and "100.0" as the second
            // label.
            AddUnit("100.0", "%", DeviceType.DC, true);
        }

        public override double Convert(double val, int unitFrom, int unitTo)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
