using System.IO;
using System.Linq;
using System.Xml.Linq;
using LogicEngineStandIn;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml.Target;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.Workbench.Core;
using ZalveLia.Workbench.IoWiringTool.Commands;
using ZalveLia.Workbench.IoWiringTool.ViewModel;
using Workbench.Tests;

namespace ObviFen.Tests
{
    public class IoWiringTests
    {
        // 366 on 068: the I/O wiring editor on the resource of a new controller project whose target gets an input and
        // an output device through the XML import. The selector's query of the resource's thread offers both, and the
        // add command makes a device through the resource's factory: the resource then lists it at the order given,
        // with its channels.
        [Fact]
        public void AddDeviceCommandPlacesATargetsDeviceOnTheResource()
        {
            try
            {
                IAcfIoDeviceInfo[] offered;
                var provider = OpenResourceWithTwoDevices(out offered);
                Assert.Equal(new[] { "2080-IQ4 " + AcfVariableKind.InputVariable, "2080-OB4 " + AcfVariableKind.OutputVariable }, offered.Select(d => d.Name + " " + d.ChannelKind));

                new AddDeviceCommand(provider, offered[0], 1, "Buttons", "Push buttons").Execute();

                IAcfIoDeviceNode node = provider.DevicesNodes.OfType<IAcfIoDeviceNode>().Single();
                Assert.Equal(new object[] { 1, offered[0], "Push buttons" }, new object[] { node.Order, node.Info, node.Comment });
                Assert.Equal(new[] { "%IX1.0", "%IX1.1", "%IX1.2", "%IX1.3" }, ((IAcfDirectVariableCollectionProvider)node).DirectVariables.Select(v => v.Name));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        // A channel holds its own I/O variable (_IO_IX1_0) until a variable of the resource is wired to it: the wire
        // command puts the variable in its place, and the unwire command gives the channel an I/O variable again.
        [Fact]
        public void WiringAVariableToAChannelTakesThePlaceOfItsIoVariable()
        {
            try
            {
                IAcfIoDeviceInfo[] offered;
                var provider = OpenResourceWithTwoDevices(out offered);
                var resource = (IAcfVariableCollectionProvider)provider;
                new AddDeviceCommand(provider, offered[0], 1, "", "").Execute();
                IAcfPartialDirectVariable channel = ((IAcfDirectVariableCollectionProvider)provider.DevicesNodes.Single()).DirectVariables.First();
                IAcfVariable start = resource.CreateVariable();
                start.Name = "Start_PB";
                start.DataType = offered[0].DataType;
                resource.Variables.Add(start);
                IAcfVariable ioVariable = channel.GetWiredVariable(resource);
                Assert.Equal("_IO_IX1_0", ioVariable.Name);

                // What the editor's view model hands the commands: its commands manager and the channel of a name.
                var editor = new Fake(typeof(IIoWiringViewModel)).Set("CommandsManager", new CommandsManager());
                var device = new Fake(typeof(IDeviceNodeViewModel)).Set("IoWiringInstance", editor.As<IIoWiringViewModel>()).Set("Info", offered[0]);
                ChannelViewModel view = null;
                editor.On("GetSelectable", a => view);
                view = new ChannelViewModel(channel, device.As<IDeviceNodeViewModel>()) { WiredVariable = ioVariable };
                // The editor's rules let the resource's variable be wired and not another channel's I/O variable.
                Assert.Empty(WireVariableValidator.Validate(start, view));
                Assert.Contains(WireVariableValidator.Validate(ioVariable, view), r => r.Reason == WireVariableValidationResultReason.InvalidVariableKind);
                view.WireVariable(start);

                Assert.Same(channel, start.Channel);
                Assert.Same(start, channel.GetWiredVariable(resource));
                Assert.DoesNotContain(resource.Variables, v => v.Name == "_IO_IX1_0");

                view = new ChannelViewModel(channel, device.As<IDeviceNodeViewModel>()) { WiredVariable = start };
                view.UnwireVariable();

                Assert.Null(start.Channel);
                Assert.Equal("_IO_IX1_0", channel.GetWiredVariable(resource).Name);
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        // Order is a device's identity in the editor: removing the device at an order and undoing it puts an instance of
        // the same device back at that order, with its channels.
        [Fact]
        public void UndoingTheRemovalOfADevicePutsItBackAtItsOrder()
        {
            try
            {
                IAcfIoDeviceInfo[] offered;
                var provider = OpenResourceWithTwoDevices(out offered);
                var commands = new CommandsManager();
                commands.Do(new AddDeviceCommand(provider, offered[0], 1, "", ""));
                commands.Do(new AddDeviceCommand(provider, offered[1], 2, "", "Lamps"));

                commands.Do(new RemoveDeviceCommand(provider, provider.DevicesNodes.OfType<IAcfIoDeviceNode>().Single(n => n.Order == 2)));
                Assert.Equal(new[] { 1 }, provider.DevicesNodes.OfType<IAcfIoDeviceNode>().Select(n => n.Order));

                commands.Undo();
                IAcfIoDeviceNode node = provider.DevicesNodes.OfType<IAcfIoDeviceNode>().Single(n => n.Order == 2);
                Assert.Equal(new object[] { offered[1], "Lamps" }, new object[] { node.Info, node.Comment });
                Assert.Equal(new[] { "%QX2.0", "%QX2.1", "%QX2.2", "%QX2.3" }, ((IAcfDirectVariableCollectionProvider)node).DirectVariables.Select(v => v.Name));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        /// <summary>
        /// A new controller project whose target gets an input and an output device as the XML import gives them; the
        /// devices the selector's query of the resource's thread offers.
        /// </summary>
        private static IAcfDeviceNodeCollectionProvider OpenResourceWithTwoDevices(out IAcfIoDeviceInfo[] offered)
        {
            var project = HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "IoWiringTests", "Project1.xml"), "2080-LC50-24QWB");
            var library = (Isa5Library)project.Document;
            var configuration = (IIsa5Configuration)library.GetCollectionsItems<IAcfConfiguration>().Single();
            IAcfResource resource = configuration.Resources.Single();
            var target = library.DeviceInfos.OfType<Isa5Target>().Single();
            // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
            configuration.Parent = library;
            new XIODevices { Element = XElement.Parse("<IODevices>"
                + "<IODevice Name='2080-IQ4' PackageName='Micro800' DriverName='IQ4' DataType='BOOL' MinChannel='4' MaxChannel='4' Direction='Input' IsSimple='true' />"
                + "<IODevice Name='2080-OB4' PackageName='Micro800' DriverName='OB4' DataType='BOOL' MinChannel='4' MaxChannel='4' Direction='Output' IsSimple='true' /></IODevices>") }
                .Import(library, target, null);
            offered = resource.GetThreadElements<IAcfDeviceInfoCollectionProvider>().SelectMany(p => p.DeviceInfos).OfType<IAcfIoDeviceInfo>().ToArray();
            return (IAcfDeviceNodeCollectionProvider)resource;
        }
    }
}
