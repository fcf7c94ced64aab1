using JALROTIX.PVcSettingsPackage.Communication;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The communication editor of the settings package (030) starting a driver from its template.
    /// </summary>
    public class PVcSettingsPackageRegressionTests
    {
        [Theory]
        [InlineData("allenbradley_dh485")]
        [InlineData("modbus_ethernet")]
        public void ADriverTemplateHoldsItsOneController(string driverKey)
        {
            CommsConfigWriter.ResetComms();
            try
            {
                CommsConfigWriter.InitializeCommsConfig(driverKey);

                Assert.Equal(1, CommsConfigReader.GetDevicesNum());
                Assert.Contains("\"PLC-1\"", CommsConfigReader.GetJsonStrOfDeviceByIndex(0));
            }
            finally
            {
                CommsConfigWriter.ResetComms();
            }
        }
    }
}
