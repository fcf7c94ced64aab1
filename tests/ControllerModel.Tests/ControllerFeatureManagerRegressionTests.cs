using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The controller feature manager (031) loading a feature configuration, as its constructor
    /// loads the embedded one (which the tree does not hold, so the test hands it the XML).
    /// </summary>
    public class ControllerFeatureManagerRegressionTests
    {
        private const string Configuration =
            "<FeatureConfiguration>" +
            "<FeatureDefinition><Feature Id=\"Modbus\" ConverterId=\"ModbusConverter\" Configurable=\"true\">" +
            "<TargetsSupported><TargetGroup Name=\"Micro850\" /></TargetsSupported></Feature></FeatureDefinition>" +
            "<FeatureGroups><FeatureGroup Name=\"AnyController\"><Feature Id=\"Modbus\" /></FeatureGroup></FeatureGroups>" +
            "<TargetGroups><TargetGroup Name=\"Micro850\"><Target UniqueKey=\"2080-LC50-24QWB\" /><Target UniqueKey=\"2080-LC50-48QWB\" /></TargetGroup></TargetGroups>" +
            "</FeatureConfiguration>";

        [Fact]
        public void AFeatureDefinitionGetsTheTargetsOfTheGroupsItSupports()
        {
            var manager = (ControllerFeatureManager)FormatterServices.GetUninitializedObject(typeof(ControllerFeatureManager));
            ConstructorInfo constructor = typeof(ControllerFeatureManager).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            // The constructor sets up the manager's tables, then its load of the missing embedded
            // configuration fails.
            Assert.Throws<TargetInvocationException>(() => constructor.Invoke(manager, null));

            typeof(ControllerFeatureManager).GetMethod("LoadFeatureConfigurationFromXML", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(manager, new object[] { XElement.Parse(Configuration) });

            Assert.Equal(new[] { "2080-LC50-24QWB", "2080-LC50-48QWB" }, manager.GetFeature("Modbus").TargetsSupported.ToArray());
            Assert.Equal(new[] { "Modbus" }, manager.GetGroupFeatures("AnyController").Select(f => f.Id).ToArray());
        }
    }
}
