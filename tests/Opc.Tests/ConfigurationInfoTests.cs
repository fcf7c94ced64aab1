using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using ZalveLia.Opc.ConfigurationInfo;

namespace Opc.Tests
{
    /// <summary>
    /// The OPC server's configuration file as InfoHandler reads and writes it: the file named by
    /// the product info (registry key of the product, OpcConfig.xml in its ApplicationDataPath).
    /// </summary>
    public class ConfigurationInfoTests
    {
        private static readonly string DataPath = ProductDataPath();

        private static string ProductDataPath()
        {
            string path = Path.Combine(Path.GetTempPath(), "opc-tests-" + Environment.UserName);
            Directory.CreateDirectory(path);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fenlevio Automation\CCW\CAMOPCServer"))
            {
                key.SetValue("ApplicationDataPath", path);
                key.SetValue("LogPath", path);
                key.SetValue("ManagementVariable", 1);
            }
            return path;
        }

        private static string ConfigFile
        {
            get { return Path.Combine(DataPath, "OpcConfig.xml"); }
        }

        [Fact]
        public void WrittenConfigurationIsReadBack()
        {
            File.WriteAllText(ConfigFile, "<Config />");
            var handler = new InfoHandler();
            Assert.Equal(1131, handler.Configuration.TargetPortNumber);
            handler.Configuration.TargetPortNumber = 1132;
            handler.Configuration.ProjectPath = "/projects/Plant1";
            handler.Configuration.UseManagementVariable = false;
            handler.Save();

            IConfiguration back = new InfoHandler().Configuration;
            Assert.Equal(1132, back.TargetPortNumber);
            Assert.Equal("/projects/Plant1", back.ProjectPath);
            Assert.False(back.UseManagementVariable);
            Assert.Equal(new Version(1, 9), back.DocumentVersion);
        }

        [Fact]
        public void MissingFileThrowsAndUnknownElementIsRefused()
        {
            File.Delete(ConfigFile);
            Assert.Throws<FileNotFoundException>(() => new InfoHandler());

            File.WriteAllText(ConfigFile, "<Config>\n  <Unknown>1</Unknown>\n</Config>");
            var error = Assert.Throws<InvalidOperationException>(() => new InfoHandler());
            Assert.IsType<InvalidDataException>(error.InnerException);
            Assert.Contains("Unknown", error.InnerException.Message);
        }
    }
}
