using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using Xunit;

namespace ControllerModel.Tests
{
    public class ModbusServerMappingRegressionTests
    {
        // The map's validator passes a one-digit address on to the mapping's own check, which
        // reports it as invalid input rather than throwing.
        [Fact]
        public void OneDigitAddressIsReportedAsInvalidInput()
        {
            var mapping = new ModbusServerMapping("Tank_Level", "Micro850", "INT", new MBVariableInfo("INT", "Int", "Int", "2", "0", null), string.Empty, 0);
            string message = string.Empty;

            Assert.True(MappingUtility.ValidateMBAddressString("5", ref message));
            Assert.False(MappingUtility.IsValidateMBAddrForExistingMapItem(mapping, "5", ref message));
            Assert.Equal(DataAndMetadataRes.MBMappingInvalidInputMessage, message);
        }
    }
}
