using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.AcqServer;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsHvdc;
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

        private static readonly ConsoleRecorder console = new ConsoleRecorder(Console.Out);

        public AppFixture()
        {
            Console.SetOut(console);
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

        /// <summary>
        /// Chooses the function and control type, the inputs of both bridges back on their knobs
        /// and the bridges stopped, as a user starting a new configuration.
        /// </summary>
        public void Choose(FunctionType function, ControlTypeEnum controlType = ControlTypeEnum.POSITION_RECTIFIER)
        {
            Ui(() =>
            {
                foreach (string input in new[] { "ControlInput", "Bridge2ControlInput" }) Settings[input].Value = ControlInputEnum.KNOB;
                foreach (string input in new[] { "CommandInput", "Bridge2CommandInput" }) Settings[input].Value = CommandInputEnum.KNOB;
                Settings["HvdcType"].Value = function;
                Settings["ControlType"].Value = controlType;
            });
        }

        /// <summary>What the process printed (the server's calls, the host notifications) so far.</summary>
        public string Printed
        {
            get { return console.Text; }
        }

        /// <summary>The menu item at index item of the top menu at index top, as the designer builds them.</summary>
        public MenuItem MenuItem(int top, int item)
        {
            return Form.Menu.MenuItems[top].MenuItems[item];
        }

        /// <summary>Opens the top menu (its Popup), as the user does before clicking an item.</summary>
        public void Popup(int top)
        {
            typeof(MenuItem).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(Form.Menu.MenuItems[top], new object[] { EventArgs.Empty });
        }

        /// <summary>The control of that name inside the given one.</summary>
        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Raises a control's protected On... event method with args, as the user's action does.</summary>
        public static void Raise(Control control, string method, EventArgs args)
        {
            MethodInfo raise = null;
            for (Type type = control.GetType(); raise == null; type = type.BaseType)
                raise = type.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly,
                    null, new[] { args.GetType() }, null);
            raise.Invoke(control, new object[] { args });
        }

        /// <summary>The settings grid of the settings panel.</summary>
        public PropertyGrid Grid
        {
            get { return Form.HvdcSettingsPanel.Controls.OfType<PropertyGrid>().Single(); }
        }

        /// <summary>Selects a setting's row in the grid and returns it.</summary>
        public GridItem SelectRow(string name)
        {
            Grid.Refresh();
            GridItem root = Grid.SelectedGridItem;
            while (root.Parent != null) root = root.Parent;
            GridItem row = Rows(root).Single(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == name);
            Grid.SelectedGridItem = row;
            return row;
        }

        /// <summary>Enters text in a grid row as the user does; false when the grid refuses it.</summary>
        public static bool Enter(GridItem row, string text)
        {
            object[] args = { text, null };
            return (bool)row.GetType().GetMethod("SetValue", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
                null, new[] { typeof(object), typeof(string).MakeByRefType() }, null).Invoke(row, args);
        }

        private static IEnumerable<GridItem> Rows(GridItem item)
        {
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (GridItem row in Rows(child)) yield return row;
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

    /// <summary>Writes through to the console and keeps what was written.</summary>
    public class ConsoleRecorder : TextWriter
    {
        private readonly TextWriter inner;
        private readonly StringBuilder text = new StringBuilder();

        public ConsoleRecorder(TextWriter inner)
        {
            this.inner = inner;
        }

        public override Encoding Encoding
        {
            get { return inner.Encoding; }
        }

        public string Text
        {
            get { lock (text) return text.ToString(); }
        }

        public override void Write(char value)
        {
            lock (text) text.Append(value);
            inner.Write(value);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture>
    {
    }
}
