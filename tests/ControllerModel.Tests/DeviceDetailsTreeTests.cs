using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LogicEngineStandIn;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsFeaturePages;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Micro800PageCreator;
using Xunit;

namespace ControllerModel.Tests
{
    public class DeviceDetailsTreeTests
    {
        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        // The device-details editor's tree of a Micro850 (its project open: the project's start makes
        // the device information) follows its working configuration, and a
        // page edits the working object and marks the configuration changed.
        [Fact]
        public void TheControllerTreeShowsTheConfigurationAndItsPagesEditIt()
        {
            var device = (DeviceInfo)DeviceInfo.Instance;
            CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWBridgeManager, CCWBridgeManager.Instance);
            try
            {
                HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "Micro850_Line1", "Micro850_Line1.xml"), "2080-LC50-24QWB");
                var tree = new TreeView();
                new DeviceInfoTree().Refresh(tree);
                List<string> names = All(tree.Nodes).Select(n => n.Name).ToList();
                Assert.Contains("SerialPort", names);
                Assert.Equal(new[] { "Slot1", "Slot2", "Slot3" }, names.Where(n => n.StartsWith("Slot")));
                Assert.Equal(4, names.Count(n => n.StartsWith("ExpansionIO") && n.Length > "ExpansionIO".Length));
                Assert.DoesNotContain("Motion", names); // no motion object in this controller's configuration
                Assert.Equal(0, ExpansionIOPresenter.Instance.GetEmptyModuleIndex());

                TreeNode serialNode = All(tree.Nodes).First(n => n.Name == "SerialPort");
                var page = (FeatureConfigPage)new Micro800PageCreatorFactory().CreateCtrlEditor((DeviceInfoTreeTag)serialNode.Tag);
                var serial = device.FindObject<SerialPortObject>(SuperTDBConstants.GUID_SerialPort);
                Assert.Same(serial, page.ConfigObjects[0]);
                Assert.False(device.IsWorkingConfigDirty);
                serial.Parity = SerialPortObject.eParity.Even;
                typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(page.Grids[0], new object[] { new PropertyValueChangedEventArgs(null, SerialPortObject.eParity.None) });
                Assert.True(device.IsWorkingConfigDirty);

                // The first plug-in slot's menu lists the catalog's plug-in modules; choosing one puts it in the slot.
                var menu = new ContextMenuStrip();
                menu.PopulateWithUPCategories(0);
                menu.Items.Cast<ToolStripItem>().First(i => i.Text == "2080-IF2").PerformClick();
                Assert.Equal(96, device.FindObject<UniversalPortConfig>(SuperTDBConstants.GUID_UPConfig).Modules[0].ModuleID);
            }
            finally
            {
                HostShell.Instance.CloseProject();
                device.Uninitialize();
                device.WorkingConfiguration = new List<ICIPConfigObject>();
            }
        }
    }
}
