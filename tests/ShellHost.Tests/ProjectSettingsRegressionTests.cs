using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using SELDALOR.DeviceManager;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.ProjectType.Concrete;

namespace ShellHost.Tests
{
    /// <summary>
    /// A project's settings file (Settings/&lt;module guid&gt;.settings), as the project's save
    /// writes the device manager's extension and the project reads it again when the module asks.
    /// </summary>
    public class ProjectSettingsRegressionTests
    {
        private sealed class Project : AcfElement
        {
            protected override AcfPersistId CreateIdCore()
            {
                return new AcfProjectId();
            }
        }

        /// <summary>Writes the extension as AcfProject.SaveExtensions does and reads it with LoadProjectExtension.</summary>
        private static AcfProjectExtension SaveAndLoad(object value)
        {
            var project = new Project();
            var extension = new AcfProjectExtension();
            extension.GetExtension(project)["ProjectOwnedRADeviceNodes"] = value;
            string file = Path.GetTempFileName();
            try
            {
                using (var stream = File.Open(file, FileMode.Create, FileAccess.Write))
                {
                    extension.InitAfterDeserialize();
                    new BinaryFormatter().Serialize(stream, extension);
                }
                MethodInfo load = typeof(AcfProjectExtension).Assembly.GetType("ZalveLia.Acf.ProjectType.Concrete.AcfProject")
                    .GetMethod("LoadProjectExtension", BindingFlags.NonPublic | BindingFlags.Static);
                return (AcfProjectExtension)load.Invoke(null, new object[] { file });
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void TheDeviceManagersNodesReadBackFromTheSettingsFile()
        {
            AcfProjectExtension read = SaveAndLoad(new ProjectOwnedRADeviceNodes());

            Assert.NotNull(read);
            read.InitAfterDeserialize();
            Assert.IsType<ProjectOwnedRADeviceNodes>(read.GetExtension(new Project())["ProjectOwnedRADeviceNodes"]);
        }

        [Fact]
        public void ASettingsFileHoldingATypeNoModuleWritesIsNotRead()
        {
            Assert.Null(SaveAndLoad(new DirectoryInfo(Path.GetTempPath())));
        }

        [Fact]
        public void AWritableProjectFileIsNotReportedReadOnly()
        {
            string file = Path.GetTempFileName();
            try
            {
                AcfElementStatus status = new AcfVsxShell(null).ScanFileStatus(new FileInfo(file)).Status;

                Assert.Equal(AcfElementStatus.None, status & AcfElementStatus.ReadOnly);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
