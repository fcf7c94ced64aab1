using System;
using System.Collections;
using System.IO;
using Microsoft.Build.Framework;
using Xunit;
using ZalveLia.ObviFen.Build;

namespace ObviFen.Tests
{
    /// <summary>
    /// The build's Clean step in the IDE: the clean task finds the cleaner that the ObviFen package
    /// registered and deletes the open project's build outputs.
    /// </summary>
    public class CleanJobTests
    {
        [Fact]
        public void CleanDeletesTheBuildOutputsOfTheOpenProject()
        {
            var engine = new Engine();
            bool outputLeft = Ide.Run(project =>
            {
                Directory.CreateDirectory(project);
                string output = Path.Combine(project, "Conf.mws"); // the simulator's debug file of the last build
                File.WriteAllText(output, "debug");
                var clean = new CleanTask { SelectionType = "Project", SelectionPath = project, SelectionName = "Project1", TargetName = "Clean", BuildEngine = engine };

                // Under Mono the configurations' list stops the step after the project's own files
                // (WPF's CollectionChangedEventManager is not implemented).
                Exception stop = Record.Exception(() => clean.Execute());
                Assert.True(stop == null || stop is NotImplementedException, stop?.ToString());
                return File.Exists(output);
            }, Ide.ObviFenPackage);

            Assert.Contains("---- Cleaning started ----", engine.Messages);
            Assert.False(outputLeft);
        }

        private sealed class Engine : IBuildEngine
        {
            public string Messages = string.Empty;

            public bool ContinueOnError => false;
            public int LineNumberOfTaskNode => 0;
            public int ColumnNumberOfTaskNode => 0;
            public string ProjectFileOfTaskNode => string.Empty;

            public bool BuildProjectFile(string projectFileName, string[] targetNames, IDictionary globalProperties, IDictionary targetOutputs) => false;
            public void LogCustomEvent(CustomBuildEventArgs e) { }
            public void LogErrorEvent(BuildErrorEventArgs e) => Messages += e.Message + "\n";
            public void LogMessageEvent(BuildMessageEventArgs e) => Messages += e.Message + "\n";
            public void LogWarningEvent(BuildWarningEventArgs e) => Messages += e.Message + "\n";
        }
    }
}
