using System;
using System.Threading.Tasks;
using LORLEVEX.Comm;
using LORLEVEX.Comm.RSLinx;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using RSLinx;
using Xunit;

namespace DriveModel.Tests
{
    /// <summary>
    /// The RSLinx Classic driver (048) opening a path of the RSLinx stand-in's tree and sending a
    /// CIP request through it. The stand-in's state is static, so these run one at a time.
    /// </summary>
    [Collection("RSLinx stand-in")]
    public class RSLinxTests
    {
        private static OnlineResponseMessage Send(CommConnection connection, OnlineMessage message)
        {
            var done = new TaskCompletionSource<OnlineResponseMessage>();
            connection.SendMessage(message, null, response => done.TrySetResult(response));
            Assert.True(done.Task.Wait(TimeSpan.FromSeconds(10)), "no callback");
            return done.Task.Result;
        }

        private static CipMessage ReadProductName()
        {
            return new CipMessage { ServiceNumber = 0x0E, IOI = CipMessage.CreateIoi(1, 1, 7, true) };
        }

        [Fact]
        public void PathOfTheServersTreeOpensAndADeviceAnswersThroughIt()
        {
            RSLinxServer.Reset();
            RSLinxServer.AddDriver("AB_ETHIP-1", RSLinxServer.EtherNetIPBus)
                .AddDevice("10.0.0.5", new RSLinxDevice { Name = "PowerFlex 525", VendorId = 1 });
            CommBrowser browser = new RSLinxCommBrowser();

            using (CommConnection connection = browser.CreateComm())
            {
                // Another computer's name is taken as this one.
                Result open = connection.Open("SOMEPC!AB_ETHIP-1\\10.0.0.5");
                Assert.Null(open); // success is no result
                Assert.Equal(Environment.MachineName + "!AB_ETHIP-1\\10.0.0.5", connection.ConnectionPath);

                OnlineResponseMessage response = Send(connection, ReadProductName());
                Assert.Null(response.Result);
                Assert.Equal("\u000DPowerFlex 525", System.Text.Encoding.ASCII.GetString(response.Data));
            }
        }

        [Fact]
        public void UnknownNodeAndDriverFailWithTheServersErrors()
        {
            RSLinxServer.Reset();
            RSLinxServer.AddDriver("AB_ETHIP-1", RSLinxServer.EtherNetIPBus);
            var browser = new RSLinxCommBrowser();

            using (CommConnection connection = browser.CreateComm())
            {
                Assert.True(connection.Open("PC!AB_ETHIP-1\\10.0.0.99").IsSuccess());
                OnlineResponseMessage response = Send(connection, ReadProductName());
                var error = Assert.IsType<RSLinxResult>(response.Result);
                Assert.Equal(RSLinxServer.ErrorNoResponse, error.ErrorCode);
                Assert.Equal("RSLinx Error", error.Header);
                Assert.Equal("No response from the node", error.Message);
            }

            using (CommConnection connection = browser.CreateComm())
            {
                Result open = connection.Open("PC!AB_DF1-1\\1");
                Assert.False(open.IsSuccess());
                Assert.Equal("Driver not found", open.Message);
            }
        }

        [Fact]
        public void FailedOpenDoesNotGoOnline()
        {
            RSLinxServer.Reset();
            using (CommConnection connection = new RSLinxCommBrowser().CreateComm())
            {
                Assert.False(connection.Open("PC!AB_DF1-1\\1").IsSuccess());
                Assert.Equal(StatusConnection.Offline, connection.Status);
            }
        }

        [Fact]
        public void TestWithoutAPrimaryConnectionTypeGivesTheStatus()
        {
            RSLinxServer.Reset();
            using (CommConnection connection = new RSLinxCommBrowser().CreateComm())
            {
                Assert.Equal(connection.Status, connection.TestConnection().Result);
            }
        }
    }
}
