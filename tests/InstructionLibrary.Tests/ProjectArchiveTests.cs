using System;
using System.IO;
using System.Linq;
using SELDALOR.Shell.CmdPackage.ArchiveManager.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using Xunit;

namespace InstructionLibrary.Tests
{
    /// <summary>
    /// The File menu's project archive (339): export copies the project without its revisions,
    /// adds the revision info and names the solution files "Project.*" before zipping; import
    /// reads the info back and gives the files the project's name again. The steps are those of
    /// ImportExportManager.ExportProject and ImportProject, whose dialogs and shell calls need the IDE.
    /// </summary>
    public class ProjectArchiveTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ArchiveTests_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void ExportedProjectImportsUnderItsOwnName()
        {
            string project = Path.Combine(root, "Line1");
            Directory.CreateDirectory(Path.Combine(project, "Controller"));
            Directory.CreateDirectory(Path.Combine(project, ProjectArchiveHelper.RevisionFolder));
            File.WriteAllText(Path.Combine(project, "Line1.ccwsln"), "solution");
            File.WriteAllText(Path.Combine(project, "Controller", "Controller.acfproj"), "controller");
            File.WriteAllText(Path.Combine(project, ProjectArchiveHelper.RevisionFolder, "Line1_old.rev"), "revision");

            // Export.
            string temp = Path.Combine(root, "export", "Line1");
            string archive = temp + ".ccwarc";
            IO.DirectoryCopy(project, temp, true);
            IO.DeleteDirectory(Path.Combine(temp, ProjectArchiveHelper.RevisionFolder));
            ProjectArchiveHelper.WriteRevisionInfoFile(Path.Combine(temp, ProjectArchiveHelper.RevisionInfoFile),
                new RevisionInfo { CCWVersion = "22", Description = string.Empty, Timestamp = DateTime.Now, RevFileName = "Line1.rev", ProjectName = "Line1" });
            ProjectArchiveHelper.RenameSolutionToExportName(temp, "Line1");
            IO.ZipDirectory(archive, temp);

            // Import.
            RevisionInfo info;
            using (var entry = IO.GetZipEntry(archive, ProjectArchiveHelper.RevisionInfoFile))
                info = ProjectArchiveHelper.LoadRevisionInfo(entry);
            string extracted = Path.Combine(root, "extract");
            IO.ExtractZipFile(archive, extracted);
            ProjectArchiveHelper.RenameExportNameToSolution(extracted, info.ProjectName);

            Assert.Equal("22", info.CCWVersion);
            Assert.True(File.Exists(Path.Combine(temp, "Project.ccwsln")));
            Assert.Equal("solution", File.ReadAllText(Path.Combine(extracted, "Line1.ccwsln")));
            Assert.Equal("controller", File.ReadAllText(Path.Combine(extracted, "Controller", "Controller.acfproj")));
            Assert.False(Directory.Exists(Path.Combine(extracted, ProjectArchiveHelper.RevisionFolder)));
        }

        [Fact]
        public void RevisionInfoNeedsVersionAndTimestampAndRefusesDocumentTypes()
        {
            Directory.CreateDirectory(root);
            string file = Path.Combine(root, ProjectArchiveHelper.RevisionInfoFile);

            File.WriteAllText(file, "<RevisionInfo><CCWVersion>22</CCWVersion><Timestamp>2026-01-02T03:04:05</Timestamp></RevisionInfo>");
            var info = ProjectArchiveHelper.LoadRevisionInfo(file);
            Assert.Equal(new DateTime(2026, 1, 2, 3, 4, 5), info.Timestamp);
            Assert.Equal(string.Empty, info.ProjectName);

            File.WriteAllText(file, "<RevisionInfo><CCWVersion>22</CCWVersion></RevisionInfo>");
            Assert.Throws<InvalidOperationException>(() => ProjectArchiveHelper.LoadRevisionInfo(file));

            File.WriteAllText(file, "<!DOCTYPE RevisionInfo [<!ENTITY v \"22\">]><RevisionInfo><CCWVersion>&v;</CCWVersion><Timestamp>2026-01-02T03:04:05</Timestamp></RevisionInfo>");
            Assert.Throws<System.Xml.XmlException>(() => ProjectArchiveHelper.LoadRevisionInfo(file));
        }
    }
}
