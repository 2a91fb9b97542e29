/*
 * Keeps a controller module's raw acquisition bytes in the inherited mData buffer and converts
 * them into floats. GetAllChannels calls GetData once for each channel index below
 * GalroTix.NBCHANS and collects each channel's four-value array, while Clone copies the buffer
 * into a new instance.
 */
#region

using System;
using System.Collections;
using RaltaLia.Acq;

#endregion

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// Represents the GALROTIX Thyristor Controller module's data.
    /// </summary>
    [Serializable]
    class GalroTixData : LVAcqData
    {
        #region Constants
        /// <summary>
        /// Buffer length passed to the base constructor: 4*1*4 = 16 bytes, room for four 4-byte
        /// floats.
        /// </summary>
        private const int NB_BYTES = 4*1*4;
        #endregion Constants

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the GalroTixData class.
        /// </summary>
        public GalroTixData()
            : base(LVAcqDataType.LV_ACQ_DATATYPE_GALROTIX_CONTROLLER, NB_BYTES)
        {
        }

        /// <summary>
        /// Creates a copy of this data.
        /// </summary>
        /// <returns>GalroTixData</returns>
        public override object Clone()
        {
            GalroTixData clone = new GalroTixData();
            // The bytes are copied into the clone's own buffer, so a later write to one instance
            // does not show in the other.
            mData.CopyTo(clone.mData, 0);
            return clone;
        }

        /// <summary>
        /// Return all channels.
        /// </summary>
        /// <returns>ArrayList</returns>
        public ArrayList GetAllChannels()
        {
            var alData = new ArrayList();
            for (var i = 0; i < GalroTix.NBCHANS; i++)
                alData.Add(GetData(i));

            return alData;
        }

        /// <summary>
        /// Reads four consecutive 4-byte floats for the channel; for a channel at or above
        /// GalroTix.NBCHANS the returned array stays all zeros.
        /// </summary>
        unsafe private float[] GetData(int channel)
        {
            var iValue = 0f;
            const short NB_POINTS = 4;
            var fReturnedValue = new float[NB_POINTS];

            if (channel < GalroTix.NBCHANS)
            {
                int iIndex;
                for (var i = 0; i < NB_POINTS; i++)
                {
                    // Each channel spans 16 bytes and each point 4, so channel 1, point 2 starts
                    // at 4*2 + 1*16 = 24.
                    iIndex = 4*i + channel*4*NB_POINTS;
                    // Bytes are copied in buffer order into iValue's memory, so each float is read
                    // in the machine's native byte order.
                    var pValue = (byte*) &iValue;
                    *pValue = mData[iIndex];
                    *(pValue + 1) = mData[iIndex + 1];
                    *(pValue + 2) = mData[iIndex + 2];
                    *(pValue + 3) = mData[iIndex + 3];
                    fReturnedValue.SetValue(iValue, i);
                }
            }
            return fReturnedValue;
        }
        #endregion Constructors
    }
}
