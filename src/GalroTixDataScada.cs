#region

using System;
using RaltaLia.Acq;

#endregion

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Represents a SCADA frame of the GALROTIX Thyristor Controller module: the unit index, then
    /// E, I, P, Q, DPF of its bridge and Edc, Idc, Pdc of the DC line.
    /// </summary>
    [Serializable]
    class GalroTixDataScada : LVAcqData
    {
        #region Constants
        /// <summary>
        /// Nine 4-byte floats, which is 36 bytes.
        /// </summary>
        private const int NB_VALUES = 9;
        private const int NB_BYTES = 4*NB_VALUES;
        #endregion Constants

        #region Constructors

        public GalroTixDataScada()
            : base(LVAcqDataType.LV_ACQ_DATATYPE_GALROTIX_SCADA, NB_BYTES)
        {
        }

        public override object Clone()
        {
            GalroTixDataScada clone = new GalroTixDataScada();
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        /// <summary>
        /// Returns the nine values of the frame, read in the machine's native byte order. The frame
        /// carries the index of the unit that sent it in its first value, so the values are the
        /// same whatever module index the caller reads them for.
        /// </summary>
        public float[] GetAllData(int moduleIndex)
        {
            var values = new float[NB_VALUES];
            Buffer.BlockCopy(mData, 0, values, 0, NB_BYTES);
            return values;
        }
        #endregion Constructors
    }
}
