using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using DynamicControllerSupportSample;
using Microsoft.Win32;
using SELDALOR.ControlInfoCollector;
using Xunit;

namespace ControllerAccess.Tests
{
    public class ControllerPlugInTests : IDisposable
    {
        private readonly string _keyName = Environment.Is64BitOperatingSystem ? @"SOFTWARE\Wow6432Node\Fenlevio Automation\CCW" : @"SOFTWARE\Fenlevio Automation\CCW";
        private readonly string _root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>
        /// An installation whose ControllerToLoad folder holds the sample plug-in in a folder of its own.
        /// </summary>
        public ControllerPlugInTests()
        {
            // Mono keeps HKEY_LOCAL_MACHINE in files under this folder: this installation is seen by no other test run.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(_root, "registry"));
            string plugIn = typeof(Micro850Rev12Controller48Qwbsim).Assembly.Location;
            string folder = Directory.CreateDirectory(Path.Combine(_root, "CCW", "ControllerToLoad", "Micro850Sim")).FullName;
            File.Copy(plugIn, Path.Combine(folder, Path.GetFileName(plugIn)));
            using (var key = Registry.LocalMachine.CreateSubKey(_keyName))
            {
                key.SetValue("InstallLocation", _root);
            }
        }

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(_keyName, false);
            Directory.Delete(_root, true);
        }

        // The job: once the plug-in is installed, the controller list holds its controller, with its picture.
        [Fact]
        public void InstalledPlugInAddsItsControllerToTheList()
        {
            var collector = new Micro800ControllerInfoCollector();
            var superTdb = XElement.Parse("<SuperTDB><Controllers><Controller UniqueKey=\"0001000E00500C\" TargetName=\"2080-LC50-24QWB\"/></Controllers></SuperTDB>");

            MergeManager.MergeSuperTdb(superTdb);

            Assert.Equal(new[] { "2080-LC50-24QWB", "2080-LC50-48QWB-SIM" }, superTdb.Descendants("Controller").Select(c => (string)c.Attribute("TargetName")));
            Assert.Equal(new[] { "0001000E01030C" }, collector.GetControllerInfo().Keys);
            Assert.NotNull(collector.GetControllerImage()["0001000E01030C"]);
        }
    }
}
