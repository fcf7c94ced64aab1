using System;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using SELDALOR.CommServer;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using Softing.OPCToolbox;
using Softing.OPCToolbox.Client;
using Xunit;
using Forms = System.Windows.Forms;

// The product installation (registry) and the server's statics are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Opc.Tests
{
    /// <summary>
    /// The OPC DA server program as its users start it (its Main), with the communication server
    /// as 259 hosts it and the controller stand-in below the driver, the controller connected and in
    /// run as the IDE leaves it; an OPC client session through the toolkit stand-in. The server runs
    /// once per process, so every test that needs it shares it.
    /// </summary>
    public sealed class OpcServerFixture : ITraceProvider, IDisposable
    {
        public const string ControllerPath = "AB_ETHIP-1\\127.0.0.1";
        private const string Browser = "ControllerStandIn.StandInCommBrowser";
        private const string ServerUrl = "opcda:///Fenlevio.IXLCIP.Gateway.OPC.DA30.2/{A530B2A5-4B11-4ADD-A6DC-7D2C575AEB20}";

        private readonly PipeServerHost host_;
        private readonly Thread server_;

        public OpcServerFixture()
        {
            string data = Path.Combine(Path.GetTempPath(), "opc-tests-" + Environment.UserName);
            Directory.CreateDirectory(data);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fenlevio Automation\CCW\CAMOPCServer"))
            {
                key.SetValue("ApplicationDataPath", data);
                key.SetValue("LogPath", data);
                key.SetValue("ManagementVariable", 1);
            }
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string commConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(commConfig));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommConfig.xml"), commConfig, true);

            host_ = new PipeServerHost(this);
            Assert.Equal(0, host_.Start());
            var ide = new IXLClient();
            Assert.True(ide.SetCIPPath(ControllerPath, Browser));
            Assert.True(ide.RunMode());

            server_ = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(typeof(ZalveLia.OPC.DA.Form1).Assembly.Location));
            server_.SetApartmentState(ApartmentState.STA);
            server_.Start();
            AnswerLicenceWarning();

            Session = new DaSession(ServerUrl);
            Assert.Equal(ResultCode.S_OK, Session.Connect(true, true, null));
            for (int i = 0; i < 100 && Read("project management.load project").Result != ResultCode.S_OK; i++)
            {
                Assert.True(server_.IsAlive, "the server's Main ended");
                Thread.Sleep(100);
            }
        }

        public DaSession Session { get; private set; }

        public static string ExampleProject
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "example", "Plant1"); }
        }

        /// <summary>
        /// The toolkit licence is not activated, so the server warns once at start; the user
        /// answers OK.
        /// </summary>
        private void AnswerLicenceWarning()
        {
            for (int i = 0; i < 100; i++)
            {
                Forms.Form warning = Forms.Application.OpenForms.Cast<Forms.Form>().ToArray().FirstOrDefault(f => f.Text == "Licensing Error");
                if (warning != null)
                {
                    warning.Invoke((Action)warning.Close);
                    return;
                }
                Thread.Sleep(100);
            }
            Assert.Fail("no licence warning");
        }

        public int Write(string itemId, object value)
        {
            int[] results;
            Session.Write(new[] { itemId }, null, new[] { new ValueQT(value, EnumQuality.GOOD, DateTime.Now) }, out results, null);
            return results[0];
        }

        public ReadResult Read(string itemId)
        {
            ValueQT[] values;
            int[] results;
            Session.Read(0, new[] { itemId }, null, out values, out results, null);
            return new ReadResult { Value = values[0], Result = results[0] };
        }

        /// <summary>Reads until the server has the controller's value (the first read asks for it).</summary>
        public ReadResult ReadFromController(string itemId)
        {
            ReadResult read = Read(itemId);
            for (int i = 0; i < 50 && read.Result == ResultCode.S_OK && read.Value.Quality != EnumQuality.GOOD; i++)
            {
                Thread.Sleep(100);
                read = Read(itemId);
            }
            return read;
        }

        public int LoadProject(string command)
        {
            return Write("project management.load project", command);
        }

        public void Dispose()
        {
            Softing.OPCToolbox.Server.Application.Instance.RequestShutdown();
            server_.Join(30000);
            host_.Stop();
        }

        public void WriteInfo(string info)
        {
        }

        public void WriteWarning(string warning)
        {
        }

        public void WriteError(string error)
        {
        }

        public void WriteMessage(MessageType type, string message)
        {
        }

        public void Clear()
        {
        }
    }

    public class ReadResult
    {
        public ValueQT Value { get; set; }

        public int Result { get; set; }
    }

    [CollectionDefinition("opc server")]
    public class OpcServerCollection : ICollectionFixture<OpcServerFixture>
    {
    }
}
