using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using log4net;
using log4net.Appender;
using log4net.Config;
using NORSAREX.Pipes;
using NORSAREX.Utilities;
using RSLinx;
using SELDALOR.Logger;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using Xunit;

namespace DeviceLayer.Tests
{
    /// <summary>
    /// A device's pipe server as the online session hosts it, reached through the device's pipe
    /// client over a real named pipe, with the RSLinx Classic driver and its stand-in below.
    /// </summary>
    [Collection("RSLinx stand-in")]
    public class PipeTests
    {
        public PipeTests()
        {
            // Where CommBrowser.GetBrowserList looks for the configured browsers.
            // Under Mono the common program files folder is empty, so the path is relative: each test
            // process keeps its own copy in its own folder, and parallel test projects do not share one.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommConfig.xml"), config, true);
            RSLinxServer.Reset();
            RSLinxServer.AddDriver("AB_ETHIP-1", RSLinxServer.EtherNetIPBus)
                .AddDevice("10.0.0.7", new RSLinxDevice { Name = "450L-E4FL0320YD", VendorId = 1 });
            CCWUtilities.IsRsLinxClassic = true;
        }

        [Fact]
        public void ClientMessageIsAnsweredByTheConnectedDeviceAndTraced()
        {
            // With the PacketTrace setting (App.config), the server traces each message and its
            // reply, with at most that many data bytes.
            var memory = new MemoryAppender();
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(CCWLogger).Assembly), memory);
            var server = new PipeServer(11);
            try
            {
                Assert.True(server.SetPathAndConnect("PC!AB_ETHIP-1\\10.0.0.7"));
                Assert.True(server.IsConnected);
                PipeTransaction trx = new CIPMessageTransaction(1, 1, 7, 0x0E);
                Assert.True(new PipeClient(11).SendMessage(ref trx));
                Assert.Equal("\u000F450L-E4FL0320YD", Encoding.ASCII.GetString(((CIPMessageTransaction)trx).Data.ToArray()));
                var trace = memory.GetEvents().Select(e => e.RenderedMessage).ToArray();
                Assert.Contains(trace, line => line.EndsWith("   Send: 0001 01 07 0e "));
                Assert.Contains(trace, line => line.EndsWith("Receive: 0001 01 07 0e 0F 34 35 30"));
            }
            finally
            {
                server.Shutdown();
            }
        }

        [Fact]
        public void MessageWithoutConnectedDeviceComesBackNotConnected()
        {
            var server = new PipeServer(12);
            try
            {
                // The path's node does not answer: the connection fails.
                server.SetPathAndConnect("PC!AB_ETHIP-1\\10.0.0.99");
                Assert.False(server.IsConnected);
                PipeTransaction trx = new CIPMessageTransaction(1, 1, 7, 0x0E);
                Assert.False(new PipeClient(12).SendMessage(ref trx));
                Assert.Equal(CCWErrorObject.ERR_NOTCONNECTED, trx.ErrorObject.ErrorCode);
                Assert.Equal(0xFFu, trx.GeneralStatus);
            }
            finally
            {
                server.Shutdown();
            }
        }

        // Each end reads only the pipe's own types: a transaction that comes with another object
        // (a header holding a table) is refused, by the server, which goes on serving, and by the
        // client reading an answer.
        [Fact]
        public void MessageCarryingAnotherTypeIsRefused()
        {
            var server = new PipeServer(13);
            try
            {
                Assert.NotNull(Ask(server, null));
                Assert.Null(Ask(server, new[] { new Header("table", new Hashtable()) }));
                Assert.NotNull(Ask(server, null));
            }
            finally
            {
                server.Shutdown();
            }

            using (var ready = new EventWaitHandle(false, EventResetMode.AutoReset))
            using (var answering = new NamedPipeServerStream("NORSAREX.Pipe.Answer", PipeDirection.InOut, 1))
            {
                Task.Run(() =>
                {
                    answering.WaitForConnection();
                    ready.Set();
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(answering, formatter.Deserialize(answering), new[] { new Header("table", new Hashtable()) });
                });
                PipeTransaction trx = new IsConnectedTransaction();
                Assert.Throws<SerializationException>(() => PipeHelper.SendPipeMessage(ref trx, "NORSAREX.Pipe.Answer", ready, 5000));
            }
        }

        private static PipeTransaction Ask(PipeServer server, Header[] headers)
        {
            using (var pipe = new NamedPipeClientStream(".", server.PipeName, PipeDirection.InOut))
            {
                pipe.Connect(5000);
                Assert.True(server.ServerReadyEvent.WaitOne(10000));
                var formatter = new BinaryFormatter();
                try
                {
                    formatter.Serialize(pipe, new IsConnectedTransaction(), headers);
                    return (PipeTransaction)formatter.Deserialize(pipe);
                }
                catch (Exception e) when (e is IOException || e is SerializationException)
                {
                    // The server closed the pipe without an answer.
                    return null;
                }
            }
        }
    }
}
