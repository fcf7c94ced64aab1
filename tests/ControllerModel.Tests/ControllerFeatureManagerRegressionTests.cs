using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Linq;
using SELDALOR.RunModeDownload.VariableMarker;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP;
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

    /// <summary>
    /// The datalog manager (170) telling the run-mode variable marking which names its sets use.
    /// </summary>
    public class DatalogVariableReferenceTests
    {
        [Fact]
        public void ReplacingAVariableRaisesOneReplaceWithTheOldAndNewNames()
        {
            var config = new DLGRCP_Config { MajorVersion = 1, MinorVersion = 0 };
            var set = new DLGRCP_Set { ID = 1, Name = "Hourly" };
            set.DLGRCP_VarVA.Add(new DLGRCP_VarVA { Name = "Tank_Level", ISaDataType = "INT" });
            config.DLGRCP_Set.Add(set);
            var changes = new List<VarRefChangedEventArgs>();
            new DLG_Manager(config, "Micro850", new CRCModules(), null).VariableReferenceChanged += (s, e) => changes.Add(e);

            set.DLGRCP_VarVA[0] = new DLGRCP_VarVA { Name = "Flow_Rate", ISaDataType = "REAL" };

            VarRefChangedEventArgs change = Assert.Single(changes);
            Assert.Equal(VarRefChangedAction.Replace, change.VarChangeAction);
            Assert.Equal(new[] { "Flow_Rate" }, change.VariableNames);
            Assert.Equal(new[] { "Tank_Level" }, change.OriginalVarNames);
        }
    }
}
