using System;
using System.IO;
using Microsoft.Win32;
using Xunit;
using ZalveLia.Opc.ConfigurationInfo;

namespace Opc.Tests
{
    /// <summary>
    /// The OPC server's configuration file as InfoHandler reads it, when the file does not name every
    /// setting.
    /// </summary>
    public class ConfigurationInfoRegressionTests
    {
        private static string ConfigFile()
        {
            string path = Path.Combine(Path.GetTempPath(), "opc-tests-" + Environment.UserName);
            Directory.CreateDirectory(path);
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Fenlevio Automation\CCW\CAMOPCServer"))
            {
                key.SetValue("ApplicationDataPath", path);
                key.SetValue("LogPath", path);
            }
            return Path.Combine(path, "OpcConfig.xml");
        }

        [Fact]
        public void AFileWithoutTheMultipleProjectFlagReadsItAsOff()
        {
            File.WriteAllText(ConfigFile(), "<Config />");

            Assert.False(new InfoHandler().Configuration.UseMultipleProject);
        }
    }
}
