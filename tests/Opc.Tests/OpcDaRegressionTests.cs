using System.Collections;
using System.Text;
using ControllerStandIn;
using Softing.OPCToolbox;
using Xunit;
using ZalveLia.OPC.DA;

namespace Opc.Tests
{
    /// <summary>
    /// The server's variable write to the controller, when a text is longer than its variable holds.
    /// </summary>
    [Collection("opc server")]
    public class OpcDaRegressionTests
    {
        private readonly OpcServerFixture server_;

        public OpcDaRegressionTests(OpcServerFixture server)
        {
            server_ = server;
        }

        [Fact]
        public void TextsLongerThanTheirVariableAreCutAndTheNextVariableStillArrives()
        {
            Assert.Equal(ResultCode.S_OK, server_.LoadProject(OpcServerFixture.ExampleProject));
            var writes = new Hashtable();
            foreach (var text in new[] { new { Va = 0x7F00u, Value = "ABCDEFGH" }, new { Va = 0x7F10u, Value = "IJKLMNOP" } })
            {
                // Size counts the three bytes around the characters: room for 5 characters.
                var variable = new ReadWriteRequest(IsaVariableIXLSimpleType.IsaString, 1) { VA = text.Va, Size = 8, Value = text.Value };
                writes.Add(variable.VA, variable);
            }

            Assert.True(new CipWriteRequest(1).SendRequest(null, null, writes, false));

            StandInController controller = StandInController.Controllers[OpcServerFixture.ControllerPath];
            Assert.Equal("ABCDE", Encoding.ASCII.GetString(controller.ReadMemory(0x7F00) ?? new byte[0]));
            Assert.Equal("IJKLM", Encoding.ASCII.GetString(controller.ReadMemory(0x7F10) ?? new byte[0]));
        }
    }
}
