using System;
using System.Linq;
using Moq;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.DataManager;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.ViewModel;
using TORLELIX.Utility;
using Xunit;

namespace SafetyEditor.Tests
{
    /// <summary>
    /// The safety logic editor's data manager (024) as the IDE package registers it, over the
    /// host's device data manager and device profiles (mocks), and the rules of the editor's view
    /// models (113) that do not need WPF: Mono has no PresentationFramework, so the editor view
    /// model itself (its terminal lists are WPF collection views) and the workspace view (286)
    /// cannot be built here.
    /// </summary>
    public class SafetyEditorTests
    {
        private const string DefinitionFile = "SafetyFunctionsDefinition";

        private static SLEDataManager CreateDataManager(Mock<IDeviceProfile> profile)
        {
            var active = new Mock<IDeviceMetaData>();
            active.SetupGet(m => m.CatalogId).Returns("440C-CR30");
            var profiles = new Mock<IDeviceProfileManager>();
            profiles.Setup(m => m.GetDeviceProfile("440C-CR30")).Returns(profile.Object);
            var devices = new Mock<IDeviceDataManager>();
            devices.SetupGet(m => m.ActiveDeviceId).Returns("device1");
            devices.SetupGet(m => m.ActiveDeviceMetaData).Returns(active.Object);

            var services = GsrServicesProvider.Instance;
            services.CleanUp();
            services.AddServiceProvider(typeof(IDeviceDataManager), devices.Object);
            services.AddServiceProvider(typeof(IDeviceProfileManager), profiles.Object);
            return new SLEDataManager();
        }

        [Fact]
        public void DataManager_LoadsTheSafetyFunctionsOfTheRequestedFirmware_OncePerFile()
        {
            var revision = new MajorMinorRevision(10, 1);
            var metaData = new Mock<IDeviceMetaData>();
            metaData.SetupGet(m => m.FunctionBlockDefinitionFileName).Returns(DefinitionFile);
            var profile = new Mock<IDeviceProfile>();
            profile.Setup(m => m.CreateDeviceMetaData(string.Empty, revision)).Returns(metaData.Object);
            var manager = CreateDataManager(profile);

            var groups = manager.GetSafetyFunctionGroups(revision);

            Assert.Equal(new[] { "SMF", "LLB", "SOF" }, groups.Select(g => g.GroupTag.ToString()));
            Assert.Same(manager.GetSafetyFunctionDefs(DefinitionFile), manager.GetSafetyFunctionDefs(revision));
        }

        [Fact]
        public void DataManager_KeepsTheFirstWorkspaceOfADevice_AndCleansItUp()
        {
            var manager = CreateDataManager(new Mock<IDeviceProfile>());
            var first = new Mock<ISafetyEditorWorkspace>();
            var second = new Mock<ISafetyEditorWorkspace>();

            manager.AddSafetyEditorWorkspace("device1", first.Object);
            manager.AddSafetyEditorWorkspace("device1", second.Object);
            Assert.Same(first.Object, manager.GetSafetyEditorWorkspace("device1"));

            manager.CleanUp();
            first.Verify(w => w.CleanUp(), Times.Once());
            second.Verify(w => w.CleanUp(), Times.Never());
            Assert.Null(manager.GetSafetyEditorWorkspace("device1"));
            Assert.Throws<Exception>(() => manager.Save());
        }

        [Fact]
        public void Feedback_ConvertsBetweenTheStandardAndTheReuseForm()
        {
            // Standard form: Param0 is the one SOF served; the reuse form keeps a mask of SOFs.
            var reuse = new FeedbackReuseConfig();
            reuse.ConvertParams(new SMFParams { Type = ConstDefines.FeedbackTypeId, Param4 = 5, Param0 = 9 });
            Assert.True(reuse.ContainSofConfig(9));
            Assert.False(reuse.ContainSofConfig(1));
            reuse.AddSofConfig(1);
            Assert.Equal(new byte?[] { 5 }, reuse.GetInputsConfigs());

            var standard = new FeedbackStandardConfig();
            standard.ConvertParams(new SMFParams { Type = ConstDefines.FeedbackReuseTypeId, Param0 = 0, Param1 = 0x02 });
            Assert.True(standard.ContainSofConfig(9));
            // An empty mask means no SOF; two SOFs can't become one standard feedback.
            standard.ConvertParams(new SMFParams { Type = ConstDefines.FeedbackReuseTypeId });
            Assert.False(standard.ContainSofConfig(0));
            Assert.Throws<ArgumentException>(() => standard.ConvertParams(reuse.GetConfigData()));
            Assert.Throws<GsrException>(() => reuse.ConvertParams(new SMFParams { Type = ConstDefines.ResetTypeId }));
        }
        [Fact]
        public void MutingTime_KeepsTheUnitInTheByteRange()
        {
            // Below 64 seconds, 64 to 127 minutes, 128 to 159 hours, from 160 days.
            var muting = new MutingLTypeConfigVM(null) { MutingTime = 165 };
            Assert.Equal(MutingLTypeTimeUnits.Days, muting.SelectedTimeUnitItem.EnumItemValue);
            Assert.Equal(5, muting.Time);

            muting.MutingTime = 69;
            Assert.Equal(MutingLTypeTimeUnits.Minutes, muting.SelectedTimeUnitItem.EnumItemValue);
            Assert.Equal(5, muting.Time);

            // A new unit starts again from the smallest time.
            muting.SelectedTimeUnitItem = muting.TimeUnits.Single(u => u.EnumItemValue == MutingLTypeTimeUnits.Hours);
            Assert.Equal(128 + 1, muting.MutingTime);
        }
    }
}
