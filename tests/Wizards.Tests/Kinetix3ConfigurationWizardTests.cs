using DriveStandIn;
using Kinetix3_Configuration_Wizard;
using Xunit;

namespace Wizards.Tests
{
    /// <summary>The Kinetix 3 configuration wizard's parameter rows (its form needs the motor
    /// database, which Mono cannot open).</summary>
    public class Kinetix3ConfigurationWizardTests
    {
        [Fact]
        public void AnInputWhoseFunctionAnotherTookIsSetBackToUnassigned()
        {
            StandInDrive drive = new StandInDrive();
            drive.Add(12, "Digital Input 2", "", 1, 0, 30);
            K3ListViewItem item = new K3ListViewItem(K3PageCtrlType.K3CoboBoxCtrl, "Input 2", "", false);
            K3ParameterEnumExtend input = new K3ParameterEnumExtend(drive, K3ModbusAdrTableInputs, 1, ParamAccessType.Write, ref item, ParamUnitType.NoUnit, true);
            input.AddEnumItem("Unassigned", 0, -1);
            input.AddEnumItem("Drive Enable", 1, 0);
            Assert.True(input.UpdateParameterUI(true));
            Assert.Equal(1, input.SelectIndex);

            input.ResetChannel();

            int value;
            drive.GetParameterValue(0, 12, out value);
            Assert.Equal(0, value);
            Assert.Equal("Unassigned", item.GetValueString());
        }

        /// <summary>The first register of the digital inputs' block.</summary>
        private const int K3ModbusAdrTableInputs = 11;
    }
}
