using System;
using System.Collections;
using System.IO;
using System.IO.Pipes;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using TORLELIX.PipeBase;
using TORLELIX.PipeClient;
using TORLELIX.PipeServer;
using Xunit;

namespace TorlelixPipe.Tests
{
    /// <summary>
    /// The pipe server (215) answering the pipe client (098) over a real named pipe in this process,
    /// with the controller stand-in below the driver.
    /// </summary>
    [Collection("CommConfig")]
    public class PipeServerClientTests
    {
        public PipeServerClientTests()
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
        public void ClientSetsPathAndServerAnswersFromTheController()
        {
            using (new Server("TorlelixPipeJob"))
            {
                var client = new Client("TorlelixPipeJob");
                Assert.True(client.SetCIPPath("AB_ETHIP-1\\127.0.0.1"));
                Assert.True(client.IsConnected());
                Assert.Equal("AB_ETHIP-1\\127.0.0.1", client.GetCIPPath());
                bool timedOut = true;
                client.GetGeneralStatus(ref timedOut);
                Assert.False(timedOut);
                client.Disconnect();
                Assert.False(client.IsConnected());
            }
        }

        [Fact]
        public void UnknownPathComesBackAsNotConnectedError()
        {
            using (new Server("TorlelixPipeError"))
            {
                var client = new Client("TorlelixPipeError");
                PipeTransaction setPath = new SetCIPPathTransaction("AB_ETHIP-1\\unknown-controller");
                Assert.False(client.SendMessage(ref setPath));
                Assert.Equal(GSRErrorObject.ERR_NOTCONNECTED, setPath.ErrorObject.ErrorCode);
                Assert.Equal("Unable to connect to AB_ETHIP-1\\unknown-controller", setPath.ErrorObject.Message);
                Assert.Equal("", client.GetCIPPath());
            }
        }

        // Each end reads only the pipe's own types: a transaction that comes with another object
        // (a header holding a table) is refused, by the server, which goes on serving, and by the
        // client reading an answer.
        [Fact]
        public void MessageCarryingAnotherTypeIsRefused()
        {
            using (var server = new Server("TorlelixPipeTypes"))
            {
                Assert.NotNull(Ask(server, null));
                Assert.Null(Ask(server, new[] { new Header("table", new Hashtable()) }));
                Assert.NotNull(Ask(server, null));
            }

            using (var ready = new EventWaitHandle(false, EventResetMode.AutoReset))
            using (var answering = new NamedPipeServerStream("TorlelixPipeAnswer", PipeDirection.InOut, 1))
            {
                Task.Run(() =>
                {
                    answering.WaitForConnection();
                    ready.Set();
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(answering, formatter.Deserialize(answering), new[] { new Header("table", new Hashtable()) });
                });
                PipeTransaction txn = new IsConnectedTransaction();
                Assert.Throws<SerializationException>(() => Server.SendPipeMessage(ref txn, "TorlelixPipeAnswer", ready, 5000));
            }
        }

        static PipeTransaction Ask(Server server, Header[] headers)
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
