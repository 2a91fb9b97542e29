using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.AcqServer;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using Xunit;

[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace GalroTix.Tests
{
    /// <summary>
    /// Runs the acquisition stand-in in the test process and the instrument, started by its own
    /// GalroTix.Start, on a UI thread of its own, as one user session shared by the tests.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        public const int Port = 9163;

        public AppFixture()
        {
            Server = Program.Start(Port, InputRangeE.E4);
            Start();
        }

        public Factory Server { get; private set; }

        public GalroTixModuleForm Form { get; private set; }

        public EmsUnit Main { get { return Server.GetUnit(0); } }

        public EmsUnit Dual { get { return Server.GetUnit(1); } }

        public GalroTixSettings Settings { get { return Form.SettingsHvdc; } }

        /// <summary>Starts the instrument on units 0 and 1 and waits until its window is shown.</summary>
        public void Start()
        {
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread ui = new Thread(() =>
            {
                Form = RaltaLia.Instruments.GalroTix.GalroTix.Start(Port, 0, 1);
                Form.Shown += delegate { shown.Set(); };
                Application.Run(Form);
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            if (!shown.WaitOne(TimeSpan.FromSeconds(60))) throw new TimeoutException("the window did not open");
        }

        public T Ui<T>(Func<T> function)
        {
            return (T)Form.Invoke(function);
        }

        public void Ui(Action action)
        {
            Form.Invoke(action);
        }

        /// <summary>The calls a unit received from now on while action runs on the UI thread.</summary>
        public List<string> CallsDuring(EmsUnit unit, Action action)
        {
            int before = unit.GetCalls().Count;
            Ui(action);
            return unit.GetCalls().Skip(before).ToList();
        }

        /// <summary>Waits up to a few seconds for condition.</summary>
        public static bool Eventually(Func<bool> condition)
        {
            for (int i = 0; i < 100; i++)
            {
                if (condition()) return true;
                Thread.Sleep(50);
            }
            return condition();
        }

        public void Dispose()
        {
            try
            {
                Ui(() => Form.Close());
            }
            catch (Exception)
            {
            }
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
