// STAND-IN: the host application that launches the instrument, as one short example. It starts
// GalroTix in its own process as the host does, makes the host's calls in turn and prints what
// comes back. Host.exe [port]; the acquisition server must be running.
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using RaltaLia.Instruments.GalroTix;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;
using RaltaLia.Windows.Forms;
using App = RaltaLia.Instruments.GalroTix.GalroTix;

namespace RaltaLia.Host
{
    public static class Program
    {
        [STAThread]
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : App.DEFAULT_PORT;
            GalroTixModuleForm form = App.Start(port, 0, 1);
            form.Shown += delegate { new Thread(() => MakeCalls(form)) { IsBackground = true }.Start(); };
            Application.Run(form);
            App.GetApp().Module.Dispose();
        }

        private static void MakeCalls(GalroTixModuleForm form)
        {
            GalroTixModule module = App.GetApp().Module;
            GalroTixSettings settings = form.SettingsHvdc;
            Action<Action> ui = action => form.Invoke(action);

            foreach (ACNetwork network in new[] { ACNetwork.ZVI_3_400, ACNetwork.HZ_60_FULL_TRANSFORMER })
            {
                ui(() => form.SetACNetwork(network));
                Console.WriteLine("SetACNetwork({0}): cut-off frequency up to {1} Hz", network, settings["CutOffFreq"].Up);
            }

            string sn1 = (string)settings["Bridge1SN"].Value;
            string sn2 = (string)settings["Bridge2SN"].Value;
            form.SetConnectionState(sn2, ConnectionState.NotConnected);
            Console.WriteLine("SetConnectionState({0}, NotConnected): GetConnectionState = {1}", sn2, form.GetConnectionState());
            form.SetConnectionState(sn1, ConnectionState.Connected);
            form.SetConnectionState(sn2, ConnectionState.Connected);
            Console.WriteLine("SetConnectionState({0} and {1}, Connected): GetConnectionState = {2}", sn1, sn2, form.GetConnectionState());

            string instrument = "", instrumentName = "";
            ArrayList headers = new ArrayList(), values = new ArrayList();
            ui(() => { form.GetTableSetting(ref instrument, ref instrumentName, ref headers); form.GetTableData(ref values); });
            Console.WriteLine("GetTableSetting: {0} ({1})", instrument, instrumentName);
            for (int i = 0; i < headers.Count; i++)
            {
                LVRecordSetting header = (LVRecordSetting)headers[i];
                Console.WriteLine("  {0} [{1}] = {2}", header.Name, header.Unit, ((LVRecordData)values[i]).Value);
            }

            GalroTixSerializable saved = new GalroTixSerializable();
            ui(() => module.GetSettings(ref saved, settings));
            Console.WriteLine("GetSettings: HvdcType {0}, FiringAngle {1}, window {2} {3}", saved.HvdcType, saved.FiringAngle, saved.WindowLocation, saved.WindowSize);
            saved.FiringAngle = 45;
            saved.StartTime = 2;
            module.SetSettings(saved, settings);
            ui(() => { }); // the restore is posted to the window's thread: wait until it has run
            Console.WriteLine("SetSettings from another thread: FiringAngle {0}, StartTime {1}, StartStop {2}", settings["FiringAngle"].Value, settings["StartTime"].Value, settings["StartStop"].Value);

            ui(() => form.Translate("fr"));
            Console.WriteLine("Translate(fr): title \"{0}\"", form.Text);
            ui(() => form.ShowScada());
            Console.WriteLine("ShowScada: SCADA view shown {0}", form.ScadaPanel.Visible);
            Thread.Sleep(1500);
            ui(() => form.ShowNormal());
            Console.WriteLine("ShowNormal: diagram shown {0}, settings panel {1}", form.DiagramPanel.Visible, form.HvdcSettingsPanel.DockState);
            ui(() => form.ReconnectHvdc());
            ui(() => form.StopHvdc());
            ui(() => form.AvailablePackages(new Int32[0], 0));
            Console.WriteLine("ReconnectHvdc, StopHvdc, AvailablePackages: HvdcType {0}, StartStop {1}", settings["HvdcType"].Value, settings["StartStop"].Value);
            Console.WriteLine("SettingsPanel: \"{0}\"", module.SettingsPanel.TabText);
            ui(() => form.Close());
        }
    }
}
