using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Collections.Generic;
using SELDALOR.Micro800.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.BuildTask;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.RemoteLCD;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The serial-port build task (085) over the controller model, and the page rules it rests on.
    /// </summary>
    public class SerialPortBuildTaskTests
    {
        // The message resources give their own names, so a test sees which message was chosen.
        private sealed class ResourceNames : ResourceManager
        {
            public override string GetString(string name, CultureInfo culture) { return name; }
            public override string GetString(string name) { return name; }
        }

        // The job: a clean DF1 port gives no error; each DF1 setting out of range gives one error
        // on the serial-port page.
        [Fact]
        public void OutOfRangeDF1SettingsAreReportedOnTheSerialPortPage()
        {
            FieldInfo messages = typeof(DataAndMetadataRes).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            ushort channel = PPICDConstants.COMMSChannelID_EMBD_SERIAL_1;
            var port = new SerialPortObject(channel) { ComDriver = SerialPortObject.eComDriver.DF1 };
            var df1 = new DF1ComDriverObject(channel);
            List<ICIPConfigObject> configuration = ((DeviceInfo)DeviceInfo.Instance).WorkingConfiguration;
            messages.SetValue(null, new ResourceNames());
            configuration.Insert(0, df1);
            configuration.Insert(0, port);
            try
            {
                Assert.Empty(new SerialPortBuildTask().Execute());

                port.RTSSendDelay = 32768;
                df1.StationAddress = 255;
                df1.AckTimeout = 32768;
                var errors = new SerialPortBuildTask().Execute().Cast<FeaturePageBuildError>().ToList();
                Assert.Equal(new[] { "DF1RTSSendDelayOutRangeMessage", "DF1StationAddressOutRangeMessage", "DF1ACKTimeOutRangeMessage" },
                    errors.Select(e => e.Description.Replace("BuildTaskControllerSerialPortHeaderCaption", string.Empty)));
                Assert.All(errors, e => Assert.Equal("SerialPort", e.ErrorPath));
            }
            finally
            {
                configuration.Remove(port);
                configuration.Remove(df1);
                messages.SetValue(null, null);
            }
        }

        // A Modbus master has no unit address; a slave needs 1..247. At most two ASCII characters,
        // and each extra one is reported in the "message|instance" form the task parses.
        [Fact]
        public void SerialPortRulesFollowRoleAndCharacterCount()
        {
            Assert.True(SerialPortValidator.VerifyUnitAddress(ModbusSerialLinkObject.eModbusRole.Modbus_Master, 0));
            Assert.False(SerialPortValidator.VerifyUnitAddress(ModbusSerialLinkObject.eModbusRole.Modbus_Slave, 0));
            Assert.False(SerialPortValidator.VerifyUnitAddress(ModbusSerialLinkObject.eModbusRole.Hybrid_Mode, 248));
            Assert.False(SerialPortValidator.ValidateCharNum(3));

            FieldInfo messages = typeof(DataAndMetadataRes).GetField("resourceMan", BindingFlags.NonPublic | BindingFlags.Static);
            messages.SetValue(null, new ResourceNames());
            try
            {
                List<string> errors;
                Assert.False(SerialPortValidator.ValidateTermCharConfiguration(new byte[] { 13, 10, 0 }, 2, 5, "Plug-in: ", out errors));
                Assert.Equal(new[] { "Plug-in: ASCIITermCharFiledInvalidInputErrorInfo|5" }, errors);
            }
            finally
            {
                messages.SetValue(null, null);
            }
        }

        // The boot message wraps at the font's columns and must fit its rows.
        [Fact]
        public void BootMessageMustFitTheDisplayInItsFont()
        {
            Assert.Null(RemoteLCDValidator.ValidateBootMessageText(RemoteLCD_CBM_FONT.ExtraLarge, "LINE 1\nLINE 2\nLINE 3\nLINE 4"));
            Assert.NotNull(RemoteLCDValidator.ValidateBootMessageText(RemoteLCD_CBM_FONT.ExtraLarge, "LINE 1\nLINE 2\nLINE 3\nA LINE OF 13 C"));
            Assert.Null(RemoteLCDValidator.ValidateBootMessageText(RemoteLCD_CBM_FONT.Default, new string('x', 256)));
        }
    }
}
