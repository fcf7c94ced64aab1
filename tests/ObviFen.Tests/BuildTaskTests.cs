using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Microsoft.Build.Framework;
using Xunit;
using ZalveLia.ObviFen.Build;

namespace ObviFen.Tests
{
    /// <summary>
    /// The size checks that 168's build tasks run after the compiler: memory estimates read from each
    /// resource's link info file against the device limits, then the licence.
    /// </summary>
    public class BuildTaskTests : IDisposable
    {
        private readonly string dir_ = Path.Combine(Path.GetTempPath(), "obvifen-build-" + Guid.NewGuid().ToString("N"));
        private readonly LoggingEngine engine_ = new LoggingEngine();

        public BuildTaskTests()
        {
            // Two resources of one configuration, code 0x400 + 0x200 = 1536 bytes, data 0x100 + 0x100.
            WriteLinkInfo("R1", "0x400", "0x100");
            WriteLinkInfo("R2", "0x200", "0x100");
        }

        public void Dispose()
        {
            Directory.Delete(dir_, true);
        }

        private void WriteLinkInfo(string resource, string code, string data)
        {
            var folder = Directory.CreateDirectory(Path.Combine(dir_, resource)).FullName;
            File.WriteAllLines(Path.Combine(folder, resource + "_LinkInfo.mtc"), new[]
            {
                "[RESULT]", "Errors=0",
                "[MEMORY]", "Memory Usage Estimate(Code)=" + code, "Memory Usage Estimate(Data)=" + data,
            });
        }

        private string Limits(string sizes)
        {
            return "Config1:Path=" + dir_ + ";Resources=R1,R2" + sizes;
        }

        [Fact]
        public void ValidateSize_SumsTheResourcesOfAConfigurationAgainstItsLimits()
        {
            var withinLimits = new ValidateSize { BuildEngine = engine_, EmbeddedFileFlags = string.Empty, DevicesLimit = Limits(";MemorySize=2048;DataSize=512;CodeSize=1536") };
            Assert.True(withinLimits.Execute());
            Assert.Empty(engine_.Errors);

            var codeTooBig = new ValidateSize { BuildEngine = engine_, EmbeddedFileFlags = string.Empty, DevicesLimit = Limits(";DataSize=512;CodeSize=1535") };
            Assert.False(codeTooBig.Execute());
            Assert.Equal(new[] { "Memory Used for Code Too Big" }, engine_.Errors);
        }

        [Fact]
        public void ValidateSizeLimit_FailsTheBuildWithoutALicence()
        {
            var task = new ValidateSize { BuildEngine = engine_ };
            Assert.False(LisensingGlobal.ValidateSizeLimit(Limits(""), dir_, task, "config", true, string.Empty, string.Empty));
            Assert.Equal(new[] { "Application size is too big for the oem license" }, engine_.Errors);
        }

        private class LoggingEngine : IBuildEngine
        {
            public List<string> Errors { get; } = new List<string>();

            public bool ContinueOnError => false;
            public int LineNumberOfTaskNode => 0;
            public int ColumnNumberOfTaskNode => 0;
            public string ProjectFileOfTaskNode => string.Empty;

            public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) => false;
            public void LogCustomEvent(CustomBuildEventArgs e) { }
            public void LogErrorEvent(BuildErrorEventArgs e) => Errors.Add(e.Message);
            public void LogMessageEvent(BuildMessageEventArgs e) { }
            public void LogWarningEvent(BuildWarningEventArgs e) { }
        }
    }
}
