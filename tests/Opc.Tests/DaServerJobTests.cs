using System;
using System.Linq;
using ControllerStandIn;
using Softing.OPCToolbox;
using Xunit;

namespace Opc.Tests
{
    /// <summary>
    /// The server's job: a client has it load a project of three variables, reads one and writes
    /// another, and the written value reaches the controller; an item that does not exist is refused.
    /// </summary>
    [Collection("opc server")]
    public class DaServerJobTests
    {
        private readonly OpcServerFixture server_;

        public DaServerJobTests(OpcServerFixture server)
        {
            server_ = server;
        }

        [Fact]
        public void ProjectVariablesAreReadAndWrittenThroughTheController()
        {
            Assert.Equal(ResultCode.S_OK, server_.LoadProject(OpcServerFixture.ExampleProject + " --lm=3 --tt=1"));

            ReadResult speed = server_.ReadFromController("plant1.config1.res1.speed");
            Assert.Equal(EnumQuality.GOOD, speed.Value.Quality);
            Assert.Equal(0, speed.Value.Data);

            Assert.Equal(ResultCode.S_OK, server_.Write("plant1.config1.res1.setpoint", 42.5));
            byte[] held = StandInController.Controllers[OpcServerFixture.ControllerPath].ReadMemory(0x104);
            Assert.Equal(42.5f, BitConverter.ToSingle(Enumerable.Reverse(held).ToArray(), 0));
            Assert.Equal(42.5f, server_.ReadFromController("plant1.config1.res1.setpoint").Value.Data);

            Assert.Equal(unchecked((int)0xC0040008), server_.Read("plant1.config1.res1.nosuchvariable").Result);
        }
    }
}
