using System;
using System.IO;
using System.Linq;
using SELDALOR.AutomationInterface;
using SELDALOR.AutomationInterface.Drive.Types;
using SELDALOR.AutomationInterface.Drive.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.Exceptions;
using Xunit;

namespace AutomationInterface.Tests
{
    /// <summary>
    /// The drive plug-in through the automation interface: its catalog provider and project factory
    /// are composed into each solution. The drive catalog is the drive database's device catalog
    /// folder, which is not installed here, so the catalog has no drive.
    /// </summary>
    [Collection("AIFactory")]
    public class DriveProjectTests
    {
        private readonly CcwInstallation installation_;

        public DriveProjectTests(CcwInstallation installation)
        {
            installation_ = installation;
        }

        private string WriteDriveSolution(string name, params string[] libraryLines)
        {
            const string guid = "{2F3A1C7E-5B6D-4E8F-9A0B-1C2D3E4F5A6B}";
            var folder = Directory.CreateDirectory(Path.Combine(installation_.Root, name, "UDCProject")).FullName;
            File.WriteAllText(Path.Combine(folder, "UDCProject.acfproj"), "<Project><PropertyGroup><ProjectGuid>" + guid + "</ProjectGuid></PropertyGroup></Project>");
            if (libraryLines != null) File.WriteAllLines(Path.Combine(folder, "Library.idf"), libraryLines);
            var solution = Path.Combine(installation_.Root, name, name + ".ccwsln");
            File.WriteAllLines(solution, new[]
            {
                "Microsoft Visual Studio Solution File, Format Version 12.00",
                "Project(\"{8BC9CEB8-8B4A-11D0-8D11-00A0C91BC942}\") = \"IDF Project\", \"UDCProject\\UDCProject.acfproj\", \"" + guid + "\"",
            });
            return solution;
        }

        // Job: a drive project is created or opened through the drive plug-in. The catalog has no
        // drive, so a drive id is refused, and a drive project on disk opens with its drives missing.
        [Fact]
        public void DriveProjectNeedsTheDriveCatalog()
        {
            using (var solution = AIFactory.Instance.CreateCcwSolution("Line", installation_.Root))
            {
                Assert.Empty(solution.DeviceCatalogProvider.GetDeviceDetailsOfType<IDriveData>());
                var ex = Assert.Throws<InvalidOperationException>(() => solution.CreateDriveProject(new[] { "PowerFlex 525" }));
                Assert.Equal("Invalid Catalog Id(s): PowerFlex 525", ex.Message);
            }

            var file = WriteDriveSolution("Conveyor", "PowerFlex525_1.iuux");
            var open = Assert.Throws<OpenProjectFailedException>(() => AIFactory.Instance.OpenCcwSolution(file, true));
            Assert.IsType<CatalogNotFoundException>(open.InnerExceptions.Single());
        }

        // The drive project's library file lists device files only: a missing library, or a line that
        // names no device file, stops the opening.
        [Fact]
        public void DriveLibraryFileRules()
        {
            var missing = Assert.Throws<OpenProjectFailedException>(() => AIFactory.Instance.OpenCcwSolution(WriteDriveSolution("NoLibrary", null), true));
            Assert.IsType<FileNotFoundException>(missing.InnerExceptions.Single());

            var wrong = Assert.Throws<OpenProjectFailedException>(() => AIFactory.Instance.OpenCcwSolution(WriteDriveSolution("BadLibrary", "drive.txt"), true));
            Assert.IsType<InvalidDataException>(wrong.InnerExceptions.Single());
        }
    }
}
