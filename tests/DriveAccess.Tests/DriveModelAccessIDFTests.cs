using System.Collections.Generic;
using DriveOperations.Tests;
using CoWizardBrowseIDF3_02 = GalroLiaIDF.CoWizardBrowseIDF3_02;
using CompatibleWizard = GalroLiaIDF.CompatibleWizard;
using ClientLevelFlags = GalroLiaIDF.ClientLevelFlags;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DSI;
using LORLEVEX.Utilities;
using RA.IDF.GUI.IBaseUserControl;
using RADrvWizardControls;
using TalroMex;
using Xunit;
using ZenmeTro;
using UdcHostAppType = LORLEVEX.DrivePresentationModels.PresentationModels.UdcHostAppType;

namespace DriveAccess.Tests
{
    /// <summary>
    /// The wizards' drive access on the drive models (DeviceAccessIDF) and the wizard browser's
    /// drive-model side over offline drive files: the DSI drive (P1 Accel Time 1 = 5.0 Secs,
    /// 0.1-600.0; P3 Motor NP Volts = 240 VAC, 0-500) carries host data, so only a host gets it.
    /// </summary>
    [Collection("Drive files with groups")]
    public class DriveModelAccessIDFTests
    {
        private sealed class Host : IUDCHost
        {
            public uint SupportBits { get; set; }
        }

        private readonly DriveFilesWithGroups files;

        public DriveModelAccessIDFTests(DriveFilesWithGroups files)
        {
            this.files = files;
        }

        private static string Value(INode node, ushort number) => ((IDsiModule)node.PrimaryModule).Parameters.Items[number].ScaledValue.Data.String;

        [Fact]
        public void AWizardBoxReadsRefusesAndWritesTheDriveModelsParameterThroughTheAdapter()
        {
            using (INode node = files.Load(files.DsiFile))
            using (TreeWizardForm wizard = new TreeWizardForm(DeviceAccessIDF.CreateInstance(node.PrimaryModule, eClientApp.IDF, new Host())))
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
        public void TheFactoryServesOnlyTheIdfClientAndADriveWithHostDataOnlyWithAHost()
        {
            using (INode dsi = files.Load(files.DsiFile))
            using (INode dpi = files.Load(files.DpiFile))
            {
                Host host = new Host();
                Assert.Null(DeviceAccessIDF.CreateInstance(dsi.PrimaryModule, eClientApp.DriveTools, host));
                Assert.Null(DeviceAccessIDF.CreateInstance(dsi.PrimaryModule, eClientApp.IDF));
                DeviceAccessIDF access = DeviceAccessIDF.CreateInstance(dsi.PrimaryModule, eClientApp.IDF, host);
                Assert.IsType<DeviceAccessIDFDsi_v3>(access);
                DeviceAccessIDF dpiAccess = DeviceAccessIDF.CreateInstance(dpi.PrimaryModule, eClientApp.IDF);
                Assert.Equal("DeviceAccessIDFDpi", dpiAccess.GetType().Name);
                Assert.Equal(0, dpiAccess.GetParameterEngineerValueString(0, 3, out string dpiText));
                Assert.NotEmpty(dpiText);

                Assert.False(access.ReadOnlyMode);
                host.SupportBits = (uint)UDCHostSupportBits.SEC_READ_ONLY;
                Assert.True(access.ReadOnlyMode);
                Assert.True(access.IsDeviceReadOnly());
            }
        }

        [Fact]
        public void ValuesAreScaledByTheParameterAndWritesOutsideItsLimitsAreRefused()
        {
            using (INode node = files.Load(files.DsiFile))
            {
                DeviceAccess access = DeviceAccessIDF.CreateInstance(node.PrimaryModule, eClientApp.IDF, new Host());
                Assert.Equal(0, access.ConvertParameterEngineerValueStringToInternal(0, 1, "7.5", out int internalValue));
                Assert.Equal(75, internalValue);
                Assert.Equal(0, access.ConvertParameterInternalValueToEngineer(0, 1, 123, out string text));
                Assert.Equal("12.3", text);

                Assert.NotEqual(0, access.SetParameterEngineerValueString(0, 3, "999"));
                Assert.NotEqual(0, access.GetParameterValue(0, 99, out _));
                Assert.Equal(0, access.SetParameterValue(0, 1, 6000));
                Assert.Equal("600.0", Value(node, 1));
            }
        }

        [Fact]
        public void TheBrowserFindsTheDriveThroughTheHostAndReportsAFailureWithoutOne()
        {
            using (INode node = files.Load(files.DsiFile))
            {
                CoWizardBrowseIDF3_02 browser = new CoWizardBrowseIDF3_02();
                List<CompatibleWizard> wizards;
                Result withHost = browser.GetListOfWizards(node.PrimaryModule, ClientLevelFlags.Full, (UdcHostAppType)GalroLiaIDF.eClientApp.IDF, out wizards, new Host());
                Assert.True(withHost.IsSuccess());

                Result withoutHost = browser.GetListOfWizards(node.PrimaryModule, ClientLevelFlags.Full, GalroLiaIDF.eClientApp.IDF, out wizards);
                Assert.False(withoutHost.IsSuccess());
                Assert.Empty(wizards);
            }
        }
    }
}
