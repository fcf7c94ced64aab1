using System;
using System.IO;
using SELDALOR.CCWShellUtilities;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The shell utilities' firmware and version rules (126) that need no open project.
    /// </summary>
    public class FirmwareRulesTests
    {
        // The job: the project revision a controller expects comes from the last character of
        // its target (catalog) name; without a name it is 1.
        [Fact]
        public void ProjectRevisionComesFromTheCatalogNumbersLastCharacter()
        {
            Assert.Equal(2, Micro800FirmwareUtility.GetProjectRevisionFromTargetName("2080-LC50-24QWB"));
            Assert.Equal(1, Micro800FirmwareUtility.GetProjectRevisionFromTargetName("2080-LC30-16AWA"));
            Assert.Equal(1, Micro800FirmwareUtility.GetProjectRevisionFromTargetName(" "));
        }

        // A project file's version is its CAMProjectVersion element, in the root's namespace; a
        // file without one has none.
        [Fact]
        public void ProjectVersionIsReadFromTheProjectFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "ControllerModelTests-project.xml");
            File.WriteAllText(file, "<Project xmlns=\"urn:p\"><CAMProjectVersion>12.0.1</CAMProjectVersion></Project>");
            Assert.Equal(new Version(12, 0, 1), VersioningUtility.GetCAMProjectVersion(file));

            File.WriteAllText(file, "<Project xmlns=\"urn:p\"><CAMProjectVersion xmlns=\"urn:other\">12.0.1</CAMProjectVersion></Project>");
            Assert.Null(VersioningUtility.GetCAMProjectVersion(file));
        }
    }
}
