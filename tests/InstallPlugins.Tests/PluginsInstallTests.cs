using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace InstallPlugins.Tests
{
    public class PluginsInstallTests
    {
        [Fact]
        public void QuietRun_CopiesPackagesAndAddinsAndLogs()
        {
            var root = Path.Combine(Path.GetTempPath(), "plugins-install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "src", "Packages", "PkgA"));
            Directory.CreateDirectory(Path.Combine(root, "src", "Addins", "AddinA"));
            File.WriteAllText(Path.Combine(root, "src", "Packages", "PkgA", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "src", "Addins", "AddinA", "b.txt"), "b");
            var log = Path.Combine(root, "logs", "install.log");

            var exe = typeof(PluginsInstall.MainForm).Assembly.Location;
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" -q -s \"{1}\" -d \"{2}\" -l \"{3}\"", exe, Path.Combine(root, "src"), Path.Combine(root, "dst"), log))
            {
                UseShellExecute = false,
                WorkingDirectory = root,
            };
            using (var process = Process.Start(start))
            {
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(0, process.ExitCode);
            }

            Assert.Equal("a", File.ReadAllText(Path.Combine(root, "dst", "a.txt")));
            Assert.Equal("b", File.ReadAllText(Path.Combine(root, "dst", "b.txt")));
            Assert.Contains("Installation Done [Successful]", File.ReadAllText(log));
        }
    }
}
