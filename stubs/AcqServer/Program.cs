// STAND-IN: a plain simulation of the acquisition server and its two thyristor controller units, not the real hardware server.
using System;
using System.Collections;
using System.Globalization;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using RaltaLia.AcqInterfaces;
using RaltaLia.LVDacEms.LVEmsCommon.LVEmsGlobal;

namespace RaltaLia.AcqServer
{
    /// <summary>
    /// Entry point of the stand-in acquisition server: publishes a <see cref="Factory"/> by
    /// remoting at tcp://localhost:&lt;port&gt;/LVDacEmsAcq.rem.
    /// </summary>
    public static class Program
    {
        /// <summary>Port used when none is given.</summary>
        public const int DefaultPort = 9063;

        /// <summary>Name the factory is published under.</summary>
        public const string ObjectUri = "LVDacEmsAcq.rem";

        private static readonly object startLock = new object();
        private static Factory started;

        /// <summary>Usage: AcqServer.exe [port] [range of input 4 (E1..E4)].</summary>
        public static int Main(string[] args)
        {
            int port = DefaultPort;
            InputRangeE range = InputRangeE.E4;
            try
            {
                if (args.Length > 0) port = int.Parse(args[0], CultureInfo.InvariantCulture);
                if (args.Length > 1) range = (InputRangeE)Enum.Parse(typeof(InputRangeE), args[1], true);
                if (!Enum.IsDefined(typeof(InputRangeE), range)) throw new ArgumentException(args[1]);
            }
            catch (Exception)
            {
                Console.Error.WriteLine("usage: AcqServer.exe [port] [E1|E2|E3|E4]");
                return 2;
            }

            Start(port, range);
            Console.WriteLine("AcqServer listening on tcp://localhost:{0}/{1} (input 4 range {2})",
                port.ToString(CultureInfo.InvariantCulture), ObjectUri, range);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        /// <summary>
        /// Registers the "tcp" remoting channel on the port and publishes a new factory; a second
        /// call in the same process returns the first factory.
        /// </summary>
        public static Factory Start(int port, InputRangeE rangeInput4)
        {
            lock (startLock)
            {
                if (started != null) return started;

                IDictionary properties = new Hashtable();
                properties["name"] = "tcp";
                properties["port"] = port;
                BinaryServerFormatterSinkProvider serverProvider = new BinaryServerFormatterSinkProvider();
                serverProvider.TypeFilterLevel = TypeFilterLevel.Full;
                BinaryClientFormatterSinkProvider clientProvider = new BinaryClientFormatterSinkProvider();
                TcpChannel channel = new TcpChannel(properties, clientProvider, serverProvider);
                ChannelServices.RegisterChannel(channel, false);

                Factory factory = new Factory(rangeInput4);
                RemotingServices.Marshal(factory, ObjectUri, typeof(IFactory));
                started = factory;
                return factory;
            }
        }
    }
}
