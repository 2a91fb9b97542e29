// STAND-IN: a plain simulation of the acquisition server and its two thyristor controller units, not the real hardware server.
using System;
using RaltaLia.Acq;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;

namespace RaltaLia.AcqServer
{
    /// <summary>The server's factory: hands out its two units (0 and 1) and their data providers.</summary>
    public class Factory : MarshalByRefObject, IFactory
    {
        private readonly EmsUnit[] units;

        /// <summary>Creates units 0 and 1; unit 0's input 4 has the given range.</summary>
        public Factory(InputRangeE rangeInput4)
        {
            units = new[] { new EmsUnit(0, rangeInput4), new EmsUnit(1, InputRangeE.E4) };
        }

        /// <summary>The unit at index, or null where there is none.</summary>
        public EmsUnit GetUnit(int index)
        {
            return index >= 0 && index < units.Length ? units[index] : null;
        }

        /// <summary>A new <see cref="LVBasicAcqDataProvider"/> on the unit; null for other types or indexes.</summary>
        public object CreateMultiInstance(Type type, int index, object args)
        {
            EmsUnit unit = GetUnit(index);
            if (unit == null || type != typeof(LVBasicAcqDataProvider)) return null;
            return new LVBasicAcqDataProvider(unit);
        }

        /// <summary>The unit itself as <see cref="IEmsDaiController"/>; null for other types or indexes.</summary>
        public object GetMultiInstanceOf(Type type, int index)
        {
            EmsUnit unit = GetUnit(index);
            if (unit == null || type != typeof(IEmsDaiController)) return null;
            return unit;
        }

        /// <summary>No lease: the factory lives as long as the server.</summary>
        public override object InitializeLifetimeService()
        {
            return null;
        }
    }
}
