using DriveOperations.Tests;
using LORLEVEX.DrvApi;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using RADrvWizardControls;
using Xunit;
using ZenmeTro;

namespace Wizards.Tests
{
    /// <summary>
    /// A wizard on the host API's device access (DeviceAccessUdc4) over an offline DSI drive file:
    /// the wizard reads and writes the drive model's parameters instead of the stand-in drive's.
    /// The drive: P1 Accel Time 1 = 5.0 Secs (0.1-600.0, tenths), P3 Motor NP Volts = 240 VAC (0-500).
    /// </summary>
    public class DriveModelAccessTests
    {
        private static string Value(INode node, ushort number) => ((IDsiModule)node.PrimaryModule).Parameters.Items[number].ScaledValue.Data.String;

        [Fact]
        public void AWizardBoxShowsRefusesAndWritesTheDriveModelsParameter()
        {
            using (var files = new DriveFilesWithGroups())
            using (INode node = files.Load(files.DsiFile))
            using (TreeWizardForm wizard = new TreeWizardForm(DeviceAccessUdc4.CreateInstance(node.PrimaryModule, eClientApp.DriveTools)))
            {
                WizardPage page = new WizardPage();
                ParameterTextBox box = new ParameterTextBox { ParameterNumber = 3 };
                page.Controls.Add(box);
                wizard.AddPage(page);
                box.LoadFromCache();
                Assert.Equal("240", box.Text);

                box.Text = "900";
                Assert.False(box.IsValid());
                box.Text = "460";
                Assert.True(box.IsValid());
                Assert.False(box.WriteToParameter().HasMajorErrors);
                Assert.Equal("460", Value(node, 3));
            }
        }

        [Fact]
        public void ValuesAreScaledByTheParameterAndWritesOutsideItsLimitsAreRefused()
        {
            using (var files = new DriveFilesWithGroups())
            using (INode node = files.Load(files.DsiFile))
            {
                DeviceAccess access = DeviceAccessUdc4.CreateInstance(node.PrimaryModule, eClientApp.DriveTools);
                Assert.IsType<DeviceAccessUdc4Dsi>(access);

                Assert.Equal(0, access.ConvertParameterEngineerValueStringToInternal(0, 1, "7.5", out int internalValue));
                Assert.Equal(75, internalValue);
                Assert.Equal(0, access.ConvertParameterInternalValueToEngineer(0, 1, 123, out string text));
                Assert.Equal("12.3", text);
                Assert.Equal(0, access.GetFullParameterDescription(0, 1, out structFullParameterInfo info));
                Assert.Equal(new[] { 50, 1, 6000 }, new[] { info.nValue, info.nMinValue, info.nMaxValue });

                Assert.NotEqual(0, access.SetParameterValue(0, 1, 6001));
                Assert.NotEqual(0, access.GetParameterValue(0, 99, out _));
                Assert.Equal(0, access.SetParameterValue(0, 1, 6000));
                Assert.Equal("600.0", Value(node, 1));
            }
        }
    }
}
