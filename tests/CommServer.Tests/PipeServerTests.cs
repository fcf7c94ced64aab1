using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using SELDALOR.CommServer;
using SELDALOR.PipeBase;
using SELDALOR.PipeClient;
using Xunit;
using IXLStandard = TorvaZa.ConnectedComponentsWorkbench.IXL.IXLStandard;

namespace CommServer.Tests
{
    /// <summary>
    /// The communication server as the program hosts it (PipeServerHost), reached through the pipe
    /// client over a real named pipe, with the controller stand-in below the driver.
    /// </summary>
    [Collection("pipe")]
    public class PipeServerTests : ITraceProvider
    {
        private const string Browser = "ControllerStandIn.StandInCommBrowser";
        private readonly List<string> trace = new List<string>();

        public PipeServerTests()
        {
            // Where CommBrowser.GetBrowserList looks for the configured browsers.
            // Under Mono the common program files folder is empty, so the path is relative: each test
            // process keeps its own copy in its own folder, and parallel test projects do not share one.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            string config = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Fenlevio", "IDF", "Config4", "CommConfig.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(config));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CommConfig.xml"), config, true);
        }

        [Fact]
        public void ClientRequestsAreAnsweredByTheServerUntilItsStopRequest()
        {
            var host = new PipeServerHost(this);
            Assert.Equal(0, host.Start());
            using (var client = new IXLClient())
            {
                Assert.True(client.SetCIPPath("AB_ETHIP-1\\127.0.0.1", Browser));
                Assert.True(client.IsConnected());
                Assert.Equal("AB_ETHIP-1\\127.0.0.1", client.GetCIPPath());
                Assert.Equal(IXLStandard.ControllerOperatingState.RemoteProgram, client.GetControllerMode());
                Assert.Equal("2080-LC50-24QWB", client.QueryTargetCatalogID());
            }
            Assert.Equal(0, host.Stop());
            lock (trace) Assert.Contains(trace, line => line.Contains("Stop requested"));
        }

        // Two clients at once (the connection scan during a download): the one waiting for its turn
        // may take the ready signal of the one being served, which is still served, then the other.
        [Fact]
        public void AClientWaitingItsTurnDoesNotHoldUpTheOneBeingServed()
        {
            var host = new PipeServerHost(this);
            Assert.Equal(0, host.Start());
            try
            {
                using (var ready = EventWaitHandle.OpenExisting(SELDALOR.PipeServer.Server.CCWServerReadyEvent))
                using (var served = new NamedPipeClientStream(".", SELDALOR.PipeServer.Server.CCWServerPipeName, PipeDirection.InOut))
                {
                    served.Connect(5000);
                    Thread.Sleep(300);
                    Task<bool> waiting = Task.Run(() =>
                    {
                        using (var client = new Client())
                        {
                            PipeTransaction question = new IsConnectedTransaction();
                            return client.SendMessage(ref question);
                        }
                    });
                    Thread.Sleep(500);
                    Assert.True(ready.WaitOne(2000));
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(served, new IsConnectedTransaction());
                    Assert.Null(((PipeTransaction)formatter.Deserialize(served)).ErrorObject);
                    Assert.True(waiting.Wait(5000) && waiting.Result);
                }
            }
            finally
            {
                host.Stop();
            }
        }

        [Fact]
        public void UnknownPathComesBackAsNotConnectedErrorObject()
        {
            var host = new PipeServerHost(this);
            host.Start();
            using (var client = new Client())
            {
                PipeTransaction setPath = new SetCIPPathTransaction("AB_ETHIP-1\\unknown-controller", Browser);
                Assert.False(client.SendMessage(ref setPath));
                CCWErrorObject error = setPath.ErrorObject;
                Assert.Equal(typeof(CCWErrorObject), error.GetType());
                Assert.Equal(CCWErrorObject.ERR_NOTCONNECTED, error.ErrorCode);
                Assert.Equal("Unable to connect to AB_ETHIP-1\\unknown-controller", error.Message);
                Assert.False(error.IsConnected());
                Assert.False(client.IsConnected());
            }
            host.Stop();
        }

        public void WriteInfo(string info) { WriteMessage(MessageType.Info, info); }
        public void WriteWarning(string warning) { WriteMessage(MessageType.Warning, warning); }
        public void WriteError(string error) { WriteMessage(MessageType.Error, error); }
        public void WriteMessage(MessageType type, string message) { lock (trace) trace.Add(type + " " + message); }
        public void Clear() { }
    }
}
