using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using SELDALOR.AutomationInterface;
using SELDALOR.AutomationInterface.Safety.Types;
using Xunit;

namespace AutomationInterface.Tests
{
    [Collection("AIFactory")]
    public class SafetySolutionTests
    {
        private readonly CcwInstallation installation_;

        public SafetySolutionTests(CcwInstallation installation)
        {
            installation_ = installation;
        }

        [Fact]
        public void AIFactory_CreatesASafetySolutionThroughTheMefPlugInAndOpensItAgain()
        {
            var root = installation_.Root;
            string solutionFile;
            using (var solution = AIFactory.Instance.CreateCcwSolution("Plant", root))
            {
                var project = solution.CreateSafetyProject("440C-CR30-22BBB");

                Assert.Equal(8, project.ProjectVersion);
                Assert.Equal(new[] { 6, 7, 8 }, solution.DeviceCatalogProvider.GetDeviceDetailsOfType<SELDALOR.AutomationInterface.Safety.Types.DeviceInfo.ISafetyData>().Select(d => d.CcwVersion));
                var projectFile = Path.Combine(root, "Plant", "Safety Components", "440C_CR30.acfproj");
                Assert.Contains("<ProjectGuid>{" + project.ProjectGuid + "}</ProjectGuid>", File.ReadAllText(projectFile));
                solutionFile = Path.Combine(root, "Plant", "Plant.ccwsln");
                Assert.Contains("# CCW Solution File, CCW Software 8.0", File.ReadAllText(solutionFile));
                Assert.Contains("\"440C_CR30\", \"Safety Components\\440C_CR30.acfproj\", \"{" + project.ProjectGuid + "}\"", File.ReadAllText(solutionFile));

                // The safety editor writes persist.gsrx; this one holds only the manifest that opening reads.
                var manifest = Path.Combine(root, "manifest");
                Directory.CreateDirectory(manifest);
                File.WriteAllText(Path.Combine(manifest, "Manifest.xml"), "<Manifest><CatalogNumber>440C-CR30-22BBB</CatalogNumber><GsrFWVersion>7.2.1</GsrFWVersion></Manifest>");
                ZipFile.CreateFromDirectory(manifest, Path.Combine(root, "Plant", "Safety Components", "persist.gsrx"));
            }

            using (var reopened = AIFactory.Instance.OpenCcwSolution(solutionFile, true))
            {
                Assert.Equal(7, reopened.GetSafetyProject().ProjectVersion);
            }
        }
    }
}
