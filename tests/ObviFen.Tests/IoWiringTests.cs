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
using ZalveLia.Workbench.IoWiringTool.Commands;

namespace ObviFen.Tests
{
    public class IoWiringTests
    {
        // 366 on 068: the I/O wiring editor on the resource of a new controller project whose target gets an input and
        // an output device through the XML import. The selector's query of the resource's thread offers both, and the
        // add command makes a device through the resource's factory: the resource then lists it at the order given,
        // with its channels. (Wiring a channel stops in the model, README.)
        [Fact]
        public void AddDeviceCommandPlacesATargetsDeviceOnTheResource()
        {
            var project = HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "IoWiringTests", "Project1.xml"), "2080-LC50-24QWB");
            try
            {
                var library = (Isa5Library)project.Document;
                // The elementary BOOL type of the project's tables, which the stand-in's new project doesn't hold.
                var boolType = project.Document.Data.Definition_type.NewRow();
                boolType["Name"] = "BOOL";
                boolType["RefDataType"] = 1;
                boolType["Order"] = 1;
                project.Document.Data.Definition_type.Rows.Add(boolType);
                var configuration = (IIsa5Configuration)library.GetCollectionsItems<IAcfConfiguration>().Single();
                IAcfResource resource = configuration.Resources.Single();
                // The parents, which neither the library's lists (under Mono they stop at CollectionChangedEventManager)
                // nor the configuration's resource list join (see PropertyGridTests).
                var target = library.DeviceInfos.OfType<Isa5Target>().Single();
                configuration.Parent = library;
                target.Parent = library;
                resource.Parent = configuration;
                new XIODevices { Element = XElement.Parse("<IODevices>"
                    + "<IODevice Name='2080-IQ4' PackageName='Micro800' DriverName='IQ4' DataType='BOOL' MinChannel='4' MaxChannel='4' Direction='Input' IsSimple='true' />"
                    + "<IODevice Name='2080-OB4' PackageName='Micro800' DriverName='OB4' DataType='BOOL' MinChannel='4' MaxChannel='4' Direction='Output' IsSimple='true' /></IODevices>") }
                    .Import(library, target, null);

                IAcfIoDeviceInfo[] offered = resource.GetThreadElements<IAcfDeviceInfoCollectionProvider>().SelectMany(p => p.DeviceInfos).OfType<IAcfIoDeviceInfo>().ToArray();
                Assert.Equal(new[] { "2080-IQ4 " + AcfVariableKind.InputVariable, "2080-OB4 " + AcfVariableKind.OutputVariable }, offered.Select(d => d.Name + " " + d.ChannelKind));

                var provider = (IAcfDeviceNodeCollectionProvider)resource;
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
    }
}
