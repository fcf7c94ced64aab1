using System.ComponentModel;
using System.IO;
using System.Linq;
using LogicEngineStandIn;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ObviFen.Tests
{
    public class PropertyGridTests
    {
        // 082 and 068: the property grid shows the resource of a new project through the property-editor
        // viewpoint that the library's viewpoint factory makes for it: its class name, its properties and the
        // target's code-type entries, with the resource's values. (Typing a value stops under Mono: the setters
        // reach the password dialog, a WPF UserControl.)
        [Fact]
        public void PropertyGridShowsTheResourceThroughItsViewpoint()
        {
            var project = HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "PropertyGridTests", "Project1.xml"), "2080-LC50-24QWB");
            try
            {
                IAcfConfiguration configuration = project.Document.GetCollectionsItems<IAcfConfiguration>().Single();
                IAcfResource resource = configuration.Resources.Single();
                // Under Mono the library's configuration list stops at CollectionChangedEventManager.AddListener (Isa5Library.GetConfigurationsCore).
                configuration.Parent = project.Document;

                PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(resource);

                Assert.Superset(new[] { "Comment", "CycleTime", "ExecutionMode", "Name", "TIC code", "Structured C source code", "Target" }.ToHashSet(), properties.Cast<PropertyDescriptor>().Select(p => p.Name).ToHashSet());
                Assert.Equal("Resource Res1", TypeDescriptor.GetClassName(resource));
                Assert.Equal("Res1", properties["Name"].GetValue(resource));
                Assert.Equal((double)((IIsa5Resource)resource).CycleTime, properties["CycleTime"].GetValue(resource));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }
    }
}
