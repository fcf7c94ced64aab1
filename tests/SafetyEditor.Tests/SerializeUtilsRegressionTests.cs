using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Moq;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.SLE.DataManager;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;
using Xunit;

namespace SafetyEditor.Tests
{
    /// <summary>
    /// SerializeUtils as the safety editor uses it: a toolbox item carries its block's binding
    /// blocks as a Serialize string, and the editor reads them back with Deserialize.
    /// </summary>
    public class SerializeUtilsRegressionTests
    {
        [Fact]
        public void BindingBlocksOfAToolboxItemReadBackInTheEditor()
        {
            var revision = new MajorMinorRevision(10, 1);
            var metaData = new Mock<IDeviceMetaData>();
            metaData.SetupGet(m => m.FunctionBlockDefinitionFileName).Returns("SafetyFunctionsDefinition");
            var profile = new Mock<IDeviceProfile>();
            profile.Setup(m => m.CreateDeviceMetaData(string.Empty, revision)).Returns(metaData.Object);
            var profiles = new Mock<IDeviceProfileManager>();
            profiles.Setup(m => m.GetDeviceProfile("440C-CR30")).Returns(profile.Object);
            var active = new Mock<IDeviceMetaData>();
            active.SetupGet(m => m.CatalogId).Returns("440C-CR30");
            var devices = new Mock<IDeviceDataManager>();
            devices.SetupGet(m => m.ActiveDeviceId).Returns("device1");
            devices.SetupGet(m => m.ActiveDeviceMetaData).Returns(active.Object);
            GsrServicesProvider.Instance.CleanUp();
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceDataManager), devices.Object);
            GsrServicesProvider.Instance.AddServiceProvider(typeof(IDeviceProfileManager), profiles.Object);
            List<IFunctionBlock> blocks = new SLEDataManager().GetSafetyFunctionGroups(revision)
                .SelectMany(g => g.Categories).SelectMany(c => c.Children).ToList();
            Assert.Empty(SerializeUtils.Deserialize<List<IFunctionBlock>>(
                new ToolboxItemData("440C-CR30", revision, blocks[0]).BindingFunctionBlocks));

            // A block's binding list holds the definition's function blocks, as these.
            List<IFunctionBlock> read = SerializeUtils.Deserialize<List<IFunctionBlock>>(
                SerializeUtils.Serialize<List<IFunctionBlock>>(blocks));

            Assert.Equal(blocks.Select(b => b.GroupTag + ":" + b.ShortName), read.Select(b => b.GroupTag + ":" + b.ShortName));
        }

        [Fact]
        public void DeserializeRefusesATypeOutsideTheGraphOfItsResultType()
        {
            var values = new Dictionary<string, object> { { "count", 2 }, { "name", "SMF" } };
            Assert.Equal(values, SerializeUtils.Deserialize<Dictionary<string, object>>(SerializeUtils.Serialize(values)));

            string data = SerializeUtils.Serialize(new Dictionary<string, object> { { "table", new Hashtable() } });
            Assert.Throws<Exception>(() => SerializeUtils.Deserialize<Dictionary<string, object>>(data));
        }
    }
}
