// STAND-IN: the suite's application and module bases, written from what GalroTix calls. The
// notifications meant for the host application are printed on standard output, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Windows.Forms;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;

namespace RaltaLia
{
    /// <summary>A running instrument application, registered under its type.</summary>
    public class LVApp
    {
        private static readonly Hashtable apps = Hashtable.Synchronized(new Hashtable());
        private readonly IntPtr wndParent;

        protected LVApp(IntPtr wndParent)
        {
            this.wndParent = wndParent;
            apps[GetType()] = this;
        }

        public static LVApp GetApp(Type type)
        {
            return (LVApp)apps[type];
        }

        public LVModule Module { get; protected set; }

        /// <summary>The module's form.</summary>
        public Form MainForm
        {
            get { return Module == null ? null : Module.ModuleForm; }
        }

        public IFactory AcqFactory
        {
            get { return Module.AcqFactory; }
        }

        /// <summary>The host window handle the application was given.</summary>
        public IntPtr GetWndParent()
        {
            return wndParent;
        }

        public void SendSettingsForDataTableChanged()
        {
            Console.WriteLine("host: SendSettingsForDataTableChanged from " + GetType().Name);
        }

        public void SendRangeUpdateNeeded(RangeSelection range)
        {
            Console.WriteLine("host: SendRangeUpdateNeeded(" + range + ") from " + GetType().Name);
        }
    }

    public interface IInitializable
    {
        int Initialize();
    }

    public class LVInstrumentEventArgs : EventArgs
    {
    }

    /// <summary>An instrument module: the forms it hosts and its acquisition factory.</summary>
    public abstract class LVModule : IDisposable
    {
        protected IFactory mAcqFactory;

        /// <summary>The forms the module hosts.</summary>
        public List<Form> Controls = new List<Form>();

        protected LVModule()
        {
            // Remoting calls to the acquisition server need a tcp client channel.
            lock (typeof(LVModule))
                if (ChannelServices.GetChannel("tcp") == null)
                    ChannelServices.RegisterChannel(new TcpClientChannel(), false);
        }

        public IFactory AcqFactory
        {
            get { return mAcqFactory; }
        }

        /// <summary>The first form the module hosts.</summary>
        public Form ModuleForm
        {
            get { return Controls.Count > 0 ? Controls[0] : null; }
        }

        public virtual void Dispose()
        {
            foreach (Form form in Controls) form.Dispose();
        }

        public abstract void StartInstrument(Type instrument);

        protected abstract void InitializeAcq();

        protected abstract void InitRemotingRelationship(Type[] types, string knownInstrumentName, string channelUri);

        protected abstract void OnInstrumentClosing(LVInstrumentEventArgs e);

        protected abstract void OnInstrumentLoaded(LVInstrumentEventArgs e);
    }
}
