using System;
using System.IO;
using System.Linq;
using ModuleProfilePackageOperator;
using SELDALOR.CCWClipboard;
using TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext;
using Trending.Common.Triggers;
using Trending.Dto;
using Xunit;

namespace Build.Tests
{
    public class PartJobTests
    {
        [Fact]
        public void PastedLogixTextFollowsTheVariableRule()
        {
            var convertor = new LogixTextClipboardConvertor();

            var text = convertor.ConvertAccordingToTheme(Common.CcwTheme, "XIC N7:0/3 OTE I:0.1/2 MOV Timer1.ACC F8:2 \"a:b\"");

            Assert.Equal("XIC N7[0]_3 OTE I_0_1_2 MOV Timer1.ACC F8[2] 'a:b'", text);
            Assert.Equal(3, convertor.OutputMessages.Count);
            Assert.Equal("XIC N7:0", new LogixTextClipboardConvertor().ConvertAccordingToTheme(null, "XIC N7:0"));
        }

        [Fact]
        public void HelpTopicsComeFromTheEmbeddedListBeforePluginTopics()
        {
            var topics = HelpTopicProvider.Instance;

            Assert.Equal("ControllerTree", topics.GetTopic("ControllerTree"));
            Assert.False(topics.AddHelpTopic("ControllerTree", "other"));
            Assert.True(topics.AddHelpTopic("PluginPage", "plugin.htm"));
            Assert.Equal("plugin.htm", topics.GetTopicOrDefault("PluginPage", "default.htm"));
            Assert.Equal("default.htm", topics.GetTopicOrDefault("Unknown", "default.htm"));
        }

        [Fact]
        public void ModuleProfileFolderIsPackedAndExtractedAgain()
        {
            var root = Path.Combine(Path.GetTempPath(), "msp-" + Path.GetRandomFileName());
            var source = Path.Combine(root, "profile");
            Directory.CreateDirectory(Path.Combine(source, "pages"));
            File.WriteAllText(Path.Combine(source, "module.xml"), "<module/>");
            File.WriteAllText(Path.Combine(source, "pages", "page1.png"), "<page/>");
            var package = Path.Combine(root, "profile.msp");
            try
            {
                Assert.Equal(string.Empty, new ModuleProfilePackageBuilder().BuildModuleProfilePackage(Path.Combine(source, "module.xml"), package));
                Assert.True(new ModuleProfilePackageExtraction().Extract(package, Path.Combine(root, "out")));
                Assert.Equal("<page/>", File.ReadAllText(Path.Combine(root, "out", "pages", "page1.png")));
                Assert.Equal("The package name is empty.", new ModuleProfilePacker().CreatePackage(" "));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AnalogTriggerFiresOnlyAfterTheValueEntersTheRangeAndStaysForTheHysteresis()
        {
            var trace = new TraceDefinition { Guid = Guid.NewGuid() };
            var trigger = new AnalogTrigger(new TriggerConfiguration
            {
                TriggerType = TriggerType.Analog,
                Condition = new TriggerCondition { Parameter = trace, Operator = ConditionOperator.GreaterThanOrEqual, Value = 10, Hysteresis = 1 }
            });
            var start = DateTime.UtcNow;
            Func<double?[], ParameterData[]> reads = values => values.Select((v, i) => new ParameterData { Guid = trace.Guid, Value = v, ReadTime = start.AddSeconds(i) }).ToArray();

            Assert.False(trigger.IsTriggered(reads(new double?[] { 12, 13 })).IsTriggered);
            var response = trigger.IsTriggered(reads(new double?[] { 5, 10, 11 }));
            Assert.True(response.IsTriggered);
            Assert.Equal(11, response.DataCutoffPoint.Value);
        }
    }
}
