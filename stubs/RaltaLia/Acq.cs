// STAND-IN: the suite's acquisition client side (data frames, providers, the client thread) and
// the acquisition server's factory interface, written from what GalroTix calls.
using System;
using System.Threading;

namespace RaltaLia.AcqInterfaces
{
    /// <summary>The acquisition server's factory, published by remoting.</summary>
    public interface IFactory
    {
        /// <summary>A new object of the given type for the unit at index; null where there is no unit.</summary>
        object CreateMultiInstance(Type type, int index, object args);

        /// <summary>The unit's shared object of the given type; null where there is no unit.</summary>
        object GetMultiInstanceOf(Type type, int index);
    }
}

namespace RaltaLia.Acq
{
    public enum LVAcqDataType { LV_ACQ_DATATYPE_GALROTIX_CONTROLLER, LV_ACQ_DATATYPE_GALROTIX_SCADA }

    /// <summary>One frame of raw bytes received from a unit.</summary>
    [Serializable]
    public abstract class LVAcqData : ICloneable
    {
        protected byte[] mData;
        private readonly LVAcqDataType dataType;

        protected LVAcqData(LVAcqDataType type, int nbBytes)
        {
            dataType = type;
            mData = new byte[nbBytes];
        }

        public LVAcqDataType DataType { get { return dataType; } }

        public abstract object Clone();

        internal void SetBytes(byte[] bytes)
        {
            Buffer.BlockCopy(bytes, 0, mData, 0, Math.Min(bytes.Length, mData.Length));
        }
    }

    /// <summary>Where a unit's frames come from: the unit itself, on the server.</summary>
    public interface IAcqFrameSource
    {
        /// <summary>The newest frame of that type when it is newer than lastSequence, else null.</summary>
        byte[] GetNewFrame(LVAcqDataType type, int lastSequence, out int sequence);
    }

    public interface IAcqDataProvider
    {
        /// <summary>The frames received since the last call, or null.</summary>
        LVAcqData[] GetNewData();
    }

    public interface IAcqClient
    {
    }

    public delegate IAcqDataProvider InitializeAcq();

    public delegate void UpdateData(LVAcqData[] aData);

    /// <summary>
    /// Provider of one unit's frames. The server hands it over by value, so the frames are built
    /// here, as the data type the program registered, and the server never loads the program.
    /// </summary>
    [Serializable]
    public class LVBasicAcqDataProvider : IAcqDataProvider
    {
        private readonly IAcqFrameSource source;
        private Type dataType;
        private LVAcqDataType frameType;
        private int lastSequence;

        public LVBasicAcqDataProvider(IAcqFrameSource source)
        {
            this.source = source;
        }

        public void InitDataReception(Type type, int moduleIndex, int nbData)
        {
            dataType = type;
            frameType = ((LVAcqData)Activator.CreateInstance(type, true)).DataType;
        }

        public LVAcqData[] GetNewData()
        {
            int sequence;
            byte[] bytes = source.GetNewFrame(frameType, lastSequence, out sequence);
            if (bytes == null) return null;
            lastSequence = sequence;
            LVAcqData data = (LVAcqData)Activator.CreateInstance(dataType, true);
            data.SetBytes(bytes);
            return new LVAcqData[] { data };
        }
    }

    /// <summary>
    /// Background reader: gets its provider from the init delegate (again, until the server
    /// answers), then hands each new frame to the update delegate.
    /// </summary>
    public class LVAcqClient : IAcqClient
    {
        private const int POLL_MS = 50;
        private const int RETRY_MS = 1000;
        private readonly InitializeAcq initialize;
        private readonly UpdateData update;
        private readonly Thread thread;
        private volatile bool stop;

        public LVAcqClient(InitializeAcq initialize, UpdateData update)
        {
            this.initialize = initialize;
            this.update = update;
            thread = new Thread(Run);
            thread.IsBackground = true;
        }

        public void ResumeThread()
        {
            thread.Start();
        }

        public void StopThread()
        {
            stop = true;
            if (thread.IsAlive) thread.Join(2000);
        }

        private void Run()
        {
            IAcqDataProvider provider = null;
            while (!stop)
            {
                try
                {
                    if (provider == null) provider = initialize();
                    LVAcqData[] data = provider.GetNewData();
                    if (data != null) update(data);
                    Thread.Sleep(POLL_MS);
                }
                catch (Exception)
                {
                    provider = null;
                    Thread.Sleep(RETRY_MS);
                }
            }
        }
    }
}
