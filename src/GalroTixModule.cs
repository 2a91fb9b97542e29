/*
 * Hosts the HVDC instrument: it creates the module form, exposes its settings panel, and feeds it
 * data from four acquisition clients. The constructor gets a remoting proxy to the acquisition
 * factory. StartThreads then starts the clients, each built from its own provider-initialization
 * callback and one shared UpdateData callback. The callbacks read the two module indexes, so those
 * indexes must be set before StartThreads. UpdateData routes samples to the form by trying to cast
 * them to the plain data type first and the SCADA type second. Dispose stops whichever clients
 * were created.
 */
using System;
using RaltaLia.LVDacEms.LVEmsCommon;
using RaltaLia.Windows.Forms;
using RaltaLia.Settings;
using RaltaLia.Acq;
using System.Collections;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.Instruments.GalroTix.Resources;
using System.Windows.Forms;

namespace RaltaLia.Instruments.GalroTix
{
    public class GalroTixModule : RaltaLia.LVModule, RaltaLia.IInitializable
    {
        protected GalroTixModuleForm moduleForm;

        /// <summary>
        /// Handle passed to the module form when Initialize creates it.
        /// </summary>
        protected IntPtr mParentWindow;

        /// <summary>
        /// Acq client for hitting the data picked up by the acq server.
        /// </summary>
        RaltaLia.Acq.IAcqClient acqClient;
        /// <summary>
        /// A second client for the dual module index, plus two SCADA clients, one for each index.
        /// </summary>
        RaltaLia.Acq.IAcqClient acqClient2;
        RaltaLia.Acq.IAcqClient acqClientScada;
        RaltaLia.Acq.IAcqClient acqClientScada2;

        /// <summary>
        /// Both indexes stay -1 until their setters run, and the provider callbacks pass them to
        /// the factory unchanged.
        /// </summary>
        int module9063Index = -1;
        int module9063DualIndex = -1;

        #region IInitializable Members

        /// <summary>
        /// Activator.GetObject returns a remoting proxy for the factory at that port on this
        /// machine. Nothing is contacted until the proxy is first used.
        /// </summary>
        public GalroTixModule(IntPtr hParent, GalroTixSettings settings, int port)
        {
            mParentWindow = hParent;
            mAcqFactory = (RaltaLia.AcqInterfaces.IFactory)Activator.GetObject(
                typeof(RaltaLia.AcqInterfaces.IFactory), "tcp://localhost:" + port + "/LVDacEmsAcq.rem");
        }

        /// <summary>
        /// Stops the acq clients that StartThreads started, if it has run.
        /// </summary>
        public override void Dispose()
        {
            ((RaltaLia.Acq.LVAcqClient)acqClient)?.StopThread();
            ((RaltaLia.Acq.LVAcqClient)acqClient2)?.StopThread();
            ((RaltaLia.Acq.LVAcqClient)acqClientScada)?.StopThread();
            ((RaltaLia.Acq.LVAcqClient)acqClientScada2)?.StopThread();
            // The clients are stopped before base disposal, so their threads stop delivering
            // updates first.
            base.Dispose();
        }

        /// <summary>
        /// Call to initialize an instrument.
        /// </summary>
        /// <returns>A flag indicating success (0) or failure (non 0).</returns>
        public virtual int Initialize()
        {
            // SettingsPanel reads from this form, so using that property before Initialize runs
            // throws NullReferenceException.
            moduleForm = new GalroTixModuleForm(mParentWindow);
            this.Controls.Add(moduleForm);

            return 0;
        }


        /// <summary>
        /// Call when the settings changed.
        /// </summary>
        public virtual void OnSettingsChanged(object sender, EventArgs args)
        {
        }

        public void GetSettings(
            ref GalroTixSerializable hvdcSerialize,
            GalroTixSettings settings)
        {
            // The helper copies the settings synchronously into the caller's record.
            new GalroTixHelper(ref hvdcSerialize, settings);
        }

        public void SetSettings(
            GalroTixSerializable hvdcDeserialize,
            GalroTixSettings settings)
        {
            // May return before the settings are applied, because the helper can post the work to
            // the UI thread.
            new GalroTixHelper(hvdcDeserialize, settings);
        }

        public GalroTixSettingsPanel SettingsPanel
        {
            get
            {
                return moduleForm.HvdcSettingsPanel;
            }
        }

        #endregion

        public override void StartInstrument(Type instrument)
        {
        }

        /// <summary>
        /// Starts four clients, each in turn: two pair the plain data type with the main and dual
        /// indexes, and two pair the SCADA type with the same indexes. All four report through the
        /// same UpdateData.
        /// </summary>
        public void StartThreads()
        {
            acqClient = new RaltaLia.Acq.LVAcqClient(
                new RaltaLia.Acq.InitializeAcq(InitializeData),
                new RaltaLia.Acq.UpdateData(UpdateData));
            ((RaltaLia.Acq.LVAcqClient)acqClient).ResumeThread();

            acqClient2 = new RaltaLia.Acq.LVAcqClient(
                new RaltaLia.Acq.InitializeAcq(InitializeData2),
                new RaltaLia.Acq.UpdateData(UpdateData));
            ((RaltaLia.Acq.LVAcqClient)acqClient2).ResumeThread();

            acqClientScada = new RaltaLia.Acq.LVAcqClient(
                new RaltaLia.Acq.InitializeAcq(InitializeDataScada),
                new RaltaLia.Acq.UpdateData(UpdateData));
            ((RaltaLia.Acq.LVAcqClient)acqClientScada).ResumeThread();

            acqClientScada2 = new RaltaLia.Acq.LVAcqClient(
                 new RaltaLia.Acq.InitializeAcq(InitializeDataScada2),
                 new RaltaLia.Acq.UpdateData(UpdateData));
            ((RaltaLia.Acq.LVAcqClient)acqClientScada2).ResumeThread();

        }

        public void SetModule9063Index(int index)
        {
            module9063Index = index;
        }

        public void SetModule9063DualIndex(int index)
        {
            module9063DualIndex = index;
        }

        protected override void InitializeAcq()
        {
        }

        /// <summary>
        /// Gets the provider factory from the running GalroTix app object rather than from this
        /// module's own mAcqFactory field.
        /// </summary>
        protected RaltaLia.Acq.IAcqDataProvider InitializeData()
        {
            GalroTix app = (GalroTix)RaltaLia.LVApp.GetApp(typeof(GalroTix));
            LVBasicAcqDataProvider dataProv = null;

            RaltaLia.AcqInterfaces.IFactory factory = app.AcqFactory;

            dataProv = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);

            // The data type registered here decides which branch of UpdateData handles this
            // client's samples.
            dataProv.InitDataReception(typeof(GalroTixData), module9063Index, 1);

            return dataProv;
        }

        /// <summary>
        /// Same as InitializeData, but for the dual module index.
        /// </summary>
        protected RaltaLia.Acq.IAcqDataProvider InitializeData2()
        {
            GalroTix app = (GalroTix)RaltaLia.LVApp.GetApp(typeof(GalroTix));
            LVBasicAcqDataProvider dataProv = null;

            RaltaLia.AcqInterfaces.IFactory factory = app.AcqFactory;

            dataProv = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063DualIndex, null);

            dataProv.InitDataReception(typeof(GalroTixData), module9063DualIndex, 1);

            return dataProv;
        }

        /// <summary>
        /// Same as InitializeData, but registers GalroTixDataScada, so its samples take the SCADA
        /// branch of UpdateData.
        /// </summary>
        protected RaltaLia.Acq.IAcqDataProvider InitializeDataScada()
        {
            GalroTix app = (GalroTix)RaltaLia.LVApp.GetApp(typeof(GalroTix));
            LVBasicAcqDataProvider dataProv = null;

            RaltaLia.AcqInterfaces.IFactory factory = app.AcqFactory;

            dataProv = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063Index, null);

            dataProv.InitDataReception(typeof(GalroTixDataScada), module9063Index, 1);

            return dataProv;
        }

        protected RaltaLia.Acq.IAcqDataProvider InitializeDataScada2()
        {
            GalroTix app = (GalroTix)RaltaLia.LVApp.GetApp(typeof(GalroTix));
            LVBasicAcqDataProvider dataProv = null;

            RaltaLia.AcqInterfaces.IFactory factory = app.AcqFactory;

            dataProv = (LVBasicAcqDataProvider)factory.CreateMultiInstance(typeof(LVBasicAcqDataProvider), module9063DualIndex, null);

            dataProv.InitDataReception(typeof(GalroTixDataScada), module9063DualIndex, 1);

            return dataProv;
        }

        /// <summary>
        /// Only the first element of the batch is used, and any further elements are ignored.
        /// </summary>
        protected void UpdateData(RaltaLia.Acq.LVAcqData[] aData)
        {
            if (aData == null || aData.Length == 0) return;

            try
            {
                // A failed cast to GalroTixData drops through to the SCADA branch, so only that
                // exception selects the data type.
                GalroTixData hvdcData = (GalroTixData)aData[0];
                // The first entry of the channel list is cast to float[] and passed to the form as
                // a whole.
                ArrayList all = hvdcData.GetAllChannels();
                ((GalroTixModuleForm)base.ModuleForm).UpdateData((float[])all[0]);
            }
            catch (InvalidCastException)
            {
                // Any exception in the SCADA path, including a second failed cast, is caught and
                // discarded, so that update is dropped without notice.
                try
                {
                    GalroTixDataScada hvdcDataScada = (GalroTixDataScada)aData[0];
                    // This always passes module9063Index, even when the data came from a
                    // dual-index client.
                    float[] all = hvdcDataScada.GetAllData(module9063Index);
                    ((GalroTixModuleForm)base.ModuleForm).UpdateDataScada(all);
                }
                catch
                {
                }
            }
        }

        protected override void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri)
        {
        }




        protected override void OnInstrumentClosing(LVInstrumentEventArgs e)
        {

        }

        protected override void OnInstrumentLoaded(LVInstrumentEventArgs e)
        {
        }
    }
}
