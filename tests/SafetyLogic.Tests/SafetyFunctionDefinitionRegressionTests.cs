using System.Reflection;
using System.Xml.Linq;
using TORLELIX.SLE.Model;
using Xunit;

namespace SafetyLogic.Tests
{
    public class SafetyFunctionDefinitionRegressionTests
    {
        // Two safety outputs share a firmware type: the first one is used, and the parse goes on.
        [Fact]
        public void SafetyOutputsSharingAFirmwareTypeParseAndTheFirstIsUsed()
        {
            const string definition =
                "<SafetyFunctionsDefinition><ItemManifest>" +
                "<FunctionBlock Name=\"OneInput\" Guid=\"6f0e7c1a-1b2d-4c61-9a3e-0d5f1e2a3b02\" InputPoints=\"1\" OutputPoints=\"1\" />" +
                "</ItemManifest><Groups><Group Name=\"SOF\" GroupTag=\"SOF\">" +
                "<Category Name=\"Immediate\" ResourceID=\"ImmediateCategoryCaption\" ShowInToolbox=\"true\">" +
                "<Item Guid=\"6f0e7c1a-1b2d-4c61-9a3e-0d5f1e2a3b02\" Type=\"Immediate\" ResourceID=\"First\" FWType=\"1\" AlternativeFWType=\"2\" FunctionBlockCategory=\"SOF\" />" +
                "<Item Guid=\"6f0e7c1a-1b2d-4c61-9a3e-0d5f1e2a3b02\" Type=\"Immediate\" ResourceID=\"Second\" FWType=\"2\" FunctionBlockCategory=\"SOF\" />" +
                "</Category></Group></Groups></SafetyFunctionsDefinition>";
            var parser = new SafetyFunctionDefinitionParser();
            typeof(SafetyFunctionDefinitionParser).GetField("rootElement_", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(parser, XElement.Parse(definition));

            parser.Parse();

            Assert.Equal("First", parser.GetSOFDefinition(1).ResourceId);
            Assert.Equal("First", parser.GetSOFDefinition(2).ResourceId);
        }
    }
}
