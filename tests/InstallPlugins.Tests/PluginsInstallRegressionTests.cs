using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace InstallPlugins.Tests
{
    public class PluginsInstallRegressionTests
    {
        // A quiet run in which one folder cannot be made (a file of that name stands in the
        // destination) still ends by itself: the error is logged and the other files are copied.
        [Fact]
        public void QuietRunWithAnInstallErrorStillExits()
        {
            var root = Path.Combine(Path.GetTempPath(), "plugins-install-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "src", "Packages", "PkgA", "Help"));
            Directory.CreateDirectory(Path.Combine(root, "src", "Addins", "AddinA"));
            File.WriteAllText(Path.Combine(root, "src", "Packages", "PkgA", "Help", "a.txt"), "a");
            File.WriteAllText(Path.Combine(root, "src", "Addins", "AddinA", "b.txt"), "b");
            Directory.CreateDirectory(Path.Combine(root, "dst"));
            File.WriteAllText(Path.Combine(root, "dst", "Help"), "old");
            var log = Path.Combine(root, "logs", "install.log");

            var exe = typeof(PluginsInstall.MainForm).Assembly.Location;
            var start = new ProcessStartInfo("mono", string.Format("\"{0}\" -q -s \"{1}\" -d \"{2}\" -l \"{3}\"", exe, Path.Combine(root, "src"), Path.Combine(root, "dst"), log))
            {
                UseShellExecute = false,
                WorkingDirectory = root,
            };
            using (var process = Process.Start(start))
            {
                try
                {
                    Assert.True(process.WaitForExit(60000));
                }
                finally
                {
                    if (!process.HasExited)
                    {
                        process.Kill();
                    }
                }
            }

            Assert.Equal("b", File.ReadAllText(Path.Combine(root, "dst", "b.txt")));
            Assert.Contains("InstallDirectories [IOException]", File.ReadAllText(log));
        }
    }
}
