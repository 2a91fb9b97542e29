using System;
using System.Windows.Forms;
using RaltaLia;

namespace RaltaLia.Instruments.GalroTix
{
    /// <summary>
    /// The GALROTIX instrument application: registers itself with the suite, holds its module and
    /// starts the instrument.
    /// </summary>
    public class GalroTix : LVApp
    {
        /// <summary>
        /// Number of channels of a controller frame; GalroTixData holds one channel of 16 bytes.
        /// </summary>
        public const int NBCHANS = 1;

        /// <summary>
        /// Port of the acquisition server when none is given.
        /// </summary>
        public const int DEFAULT_PORT = 9063;

        public GalroTix(IntPtr hParent, int port)
            : base(hParent)
        {
            base.Module = new GalroTixModule(hParent, null, port);
        }

        public static GalroTix GetApp()
        {
            return (GalroTix)LVApp.GetApp(typeof(GalroTix));
        }

        public new GalroTixModule Module
        {
            get { return (GalroTixModule)base.Module; }
        }

        /// <summary>
        /// Creates the app and its module and form on the two units, starts the acquisition and,
        /// once the form has loaded, tells it the available packages as the host does at launch.
        /// </summary>
        public static GalroTixModuleForm Start(int port, int unit, int dualUnit)
        {
            GalroTix app = new GalroTix(IntPtr.Zero, port);
            GalroTixModule module = app.Module;
            module.Initialize();
            module.SetModule9063Index(unit);
            module.SetModule9063DualIndex(dualUnit);

            GalroTixModuleForm form = (GalroTixModuleForm)module.ModuleForm;
            form.SetModule9063Index(unit);
            form.SetModule9063DualIndex(dualUnit);
            module.StartThreads();
            form.Load += delegate { form.AvailablePackages(new Int32[0], 0); };
            return form;
        }

        /// <summary>
        /// GalroTix.exe [port] [unit] [dual unit]
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DEFAULT_PORT;
            int unit = args.Length > 1 ? int.Parse(args[1]) : 0;
            int dualUnit = args.Length > 2 ? int.Parse(args[2]) : 1;

            GalroTixModuleForm form = Start(port, unit, dualUnit);
            Application.Run(form);
            GetApp().Module.Dispose();
        }
    }
}
