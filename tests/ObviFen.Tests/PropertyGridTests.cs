using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.Attributes;
using ZalveLia.ObviFen.Viewpoints;

namespace ObviFen.Tests
{
    public class PropertyGridTests
    {
        public sealed class ResourceViewpoint : ITypeProxy
        {
            public string Name { get; set; }

            [CustomBrowsability(PropertyComplexityEnum.Basic)]
            public string Comment { get; set; }

            [CustomBrowsability(PropertyComplexityEnum.Advanced)]
            public int CycleTime { get; set; }

            public void Init(object component) { }

            public string GetClassName() { return "Resource"; }
        }

        // 082: the property grid shows an element through its property-editor viewpoint, and
        // hides the properties above the complexity that ZalveLia.ObviFen.dll.config sets (Basic).
        [Fact]
        public void PropertyGridShowsTheViewpointPropertiesUpToTheConfiguredComplexity()
        {
            var factory = InterfaceFake<IIsa5ViewpointFactory>.With(new Dictionary<string, object> { { "CreateViewpoint", new ResourceViewpoint() } });
            var element = InterfaceFake<IAcfServiceProviderElement>.With(new Dictionary<string, object> { { "GetService", factory } });

            var properties = new TypeDescriptionProviderProxy().GetTypeDescriptor(typeof(object), element).GetProperties();

            Assert.Equal(new[] { "Comment", "Name" }, properties.Cast<PropertyDescriptor>().Select(p => p.Name).OrderBy(n => n));
        }
    }
}
